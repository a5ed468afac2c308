/*
 * Tests ActivityAttachmentForm, which is built from a list of (attach flag, attachment) pairs and
 * a document type list. Each test shows the form, edits the AttachmentView objects bound to the
 * rows of its dgvAttachments grid, then closes it with the OK button or with Cancel and checks
 * resultAttachments. OK is expected to write the rows back into the pairs. Cancel is expected to
 * return the very list the form was given, unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.Email;
using Xunit;

namespace Telverel.Activate.Tests
{
    public class ActivityAttachmentFormTests
    {
        /// <summary>
        /// Only two codes are offered; QUO is the one the OK test gives the first row.
        /// </summary>
        private static readonly DocumentTypes DocTypes = new DocumentTypes
        {
            DocTypes = { new PrCode { Code = "COR", Description = "Correspondence" }, new PrCode { Code = "QUO", Description = "Quote" } },
        };

        /// <summary>
        /// A new list is built on each call, so one test's edits never reach another. Both pairs
        /// start with Attach true and a DisplayName equal to the FileName.
        /// </summary>
        private static List<(bool, Attachment)> TwoAttachments()
        {
            return new List<(bool, Attachment)>
            {
                (true, new Attachment { FileName = "quote.pdf", DisplayName = "quote.pdf" }),
                (true, new Attachment { FileName = "photo.jpg", DisplayName = "photo.jpg" }),
            };
        }

        /// <summary>
        /// Searches all nested child controls by name; indexing [0] throws if no control is called
        /// dgvAttachments.
        /// </summary>
        private static DataGridView Grid(Form form)
        {
            return (DataGridView)form.Controls.Find("dgvAttachments", true)[0];
        }

        [Fact]
        public void OkAppliesTheRowsToTheAttachments()
        {
            var attachments = TwoAttachments();
            using (var form = new ActivityAttachmentForm(attachments, DocTypes))
            {
                // The form is shown before the grid is read so that the grid has created its bound
                // rows.
                form.Show();
                DataGridView grid = Grid(form);
                Assert.Equal(2, grid.Rows.Count);
                // Row 0 is quote.pdf, and its Description starts out as that attachment's
                // DisplayName.
                var first = (AttachmentView)grid.Rows[0].DataBoundItem;
                Assert.Equal("quote.pdf", first.Description);
                first.DocType = "QUO";
                first.Description = "Renewal quote";
                ((AttachmentView)grid.Rows[1].DataBoundItem).Attach = false;

                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();

                // After OK, the first row's DocType and Description arrive as the attachment's
                // DocType and DisplayName, and its FileName is left alone. The second row's
                // cleared Attach flag turns its Item1 false.
                Assert.Equal((true, "QUO", "Renewal quote"), (form.resultAttachments[0].Item1, form.resultAttachments[0].Item2.DocType, form.resultAttachments[0].Item2.DisplayName));
                Assert.False(form.resultAttachments[1].Item1);
                Assert.Equal("quote.pdf", form.resultAttachments[0].Item2.FileName);
            }
        }

        [Fact]
        public void CancelKeepsTheListItCameWith()
        {
            var attachments = TwoAttachments();
            using (var form = new ActivityAttachmentForm(attachments, DocTypes))
            {
                form.Show();
                ((AttachmentView)Grid(form).Rows[0].DataBoundItem).Attach = false;
                form.Cancel();

                // The same instance is expected back, and the row edit made before Cancel must not
                // have reached it.
                Assert.Same(attachments, form.resultAttachments);
                Assert.True(attachments[0].Item1);
                Assert.Equal("quote.pdf", attachments[0].Item2.DisplayName);
            }
        }
    }
}
