/*
 * Plain data models for action codes, activities, policies with their transactions and claims,
 * attachments, document-type codes, suspense items, mail messages and person-like entities.
 * Activity and Suspense link a person entity, given by a string id and a string type, to an
 * optional policy, and each can carry a MailMessage. Several classes have a read-only DisplayValue
 * that joins other properties into one string. The MailMessage constructor creates its Addresses
 * and Attachments lists, so they are non-null on a new message, while other list properties stay
 * null until assigned.
 */
using System.Collections.Generic;
using System;

namespace Telverel.Activate.SharedModels
{
    public class ActionCode
    {
        public Guid ActionId { get; set; }
        public string ActionName { get; set; }
        /// <summary>
        /// Both flags are plain strings rather than booleans, and nothing shown here parses or
        /// checks them.
        /// </summary>
        public string IsPolicyAction { get; set; }
        public string IsClaimAction { get; set; }
    }

    public class Activity
    {
        /// <summary>
        /// The entity type is a free string here, not the EntityType enum, so no value is checked
        /// against the enum members.
        /// </summary>
        public string PersonEntityId { get; set; }
        public string PersonEntityType { get; set; }
        /// <summary>
        /// The nullable ids and dates let an activity exist without a policy or claim, while
        /// TransDate is non-nullable and is DateTime.MinValue when unset.
        /// </summary>
        public Guid? PolicyId { get; set; }
        public Email.MailMessage Email { get; set; }
        public string CommentTran { get; set; }
        public DateTime? TransEffDate { get; set; }
        public DateTime TransDate { get; set; }
        public string ActionComment { get; set; }
        public Guid? ClaimId { get; set; }
        public DateTime? ClaimDate { get; set; }
        public string ClaimText { get; set; }
    }

    public class DocumentTypes
    {
        /// <summary>
        /// A public field initialized inline, so a new instance starts with an empty list rather
        /// than null unless a caller reassigns it.
        /// </summary>
        public List<PrCode> DocTypes = new List<PrCode>();
    }

    public class Policy
    {
        public Guid? Id { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string PolicyNumber { get; set; }
        public string LineOfBusiness { get; set; }
        public string PolicySubType { get; set; }
        public DateTime? EffectiveDate { get; set; }
        /// <summary>
        /// Not initialized, so it is null until assigned and callers must check before iterating.
        /// </summary>
        public List<PolicyTransaction> PolicyTransaction { get; set; }
    }

    public class PolicyClaims
    {
        public Guid ClaimId { get; set; }
        public Guid PolicyId { get; set; }
        public string ClaimNumber { get; set; }
        public string CauseOfLoss { get; set; }
        public DateTime LossDate { get; set; }
        public DateTime ReportedDate { get; set; }
        public DateTime PolicyEndDate { get; set; }
        public DateTime PolicyEffectiveDate { get; set; }
        public string DisplayValue
        {
            // ToShortDateString follows the current culture, so the date part varies by locale,
            // and claim number "C-17" gives "<short date>, #C-17".
            get { return String.Format("{0}, #{1}", this.LossDate.ToShortDateString(), this.ClaimNumber); }
        }
    }
    public class PolicyTransaction
    {
        public DateTime TransactionEffectiveDate { get; set; }
        public Guid PolicyId { get; set; }
        public string TransactionType { get; set; }
        public string Description { get; set; }
        public DateTime EnteredDate { get; set; }
        public string DisplayValue
        {
            // String.Format renders null arguments as empty text, so a transaction with no type or
            // description yields consecutive separators such as "<date>, , , <date>".
            get { return String.Format("{0}, {1}, {2}, {3}", this.TransactionEffectiveDate.ToShortDateString(), this.TransactionType, this.Description, this.EnteredDate.ToShortDateString()); }
        }
    }

    public class AttachmentView
    {
        public bool Attach { get; set; }
        public string DocType { get; set; }
        public string Description { get; set; }
    }

    public class PrCode
    {
        public string AttributeCode { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class Suspense
    {
        public string PersonEntityId { get; set; }
        public string PersonEntityType { get; set; }
        public Guid? PolicyId { get; set; }
        public DateTime? PolicyTransactionEffectiveDate { get; set; }
        /// <summary>
        /// DueDate is non-nullable, so an unset suspense carries DateTime.MinValue rather than "no
        /// date".
        /// </summary>
        public DateTime DueDate { get; set; }
        public string AssignToEmpCode { get; set; }
        public Email.MailMessage Email { get; set; }
        public string SuspenseDescription { get; set; }
        public string Priority { get; set; }
        public string SuspenseActionCode { get; set; }
    }
}

namespace Telverel.Activate.SharedModels
{
    // Entity
    public enum EntityType
    {
        /// <summary>
        /// Customer is the first member and therefore the default value of an uninitialized
        /// EntityType field.
        /// </summary>
        Customer,
        Employee,
        Company,
        Vendor,
        Policy,
        Claim,
        Aggregate,
    }

    namespace Email
    {
        public enum MailDirection
        {
            /// <summary>
            /// Outbound is the first member and therefore the default Direction on a new
            /// MailMessage.
            /// </summary>
            Outbound,
            Inbound,
        }

        public class Properties
        {
            public string EntityId { get; set; }
            public Guid? PolicyId { get; set; }
            public Guid? ActivityId { get; set; }
            public bool ActivityCreated
            {
                // True only when EntityId is non-empty and ActivityId holds a non-empty Guid, so
                // EntityId "C1" with ActivityId Guid.Empty gives false.
                get { return !string.IsNullOrEmpty(this.EntityId) && this.ActivityId.HasValue && this.ActivityId != Guid.Empty; }
            }
        }

        public class Attachment
        {
            public string DisplayName { get; set; }
            public string FileName { get; set; }
            public string DocType { get; set; }
            public string PathName { get; set; }
            public string MimeType { get; set; }
            public byte[] Data { get; set; }
            /// <summary>
            /// Data and Base64Data are independent properties, and nothing here keeps one derived
            /// from the other.
            /// </summary>
            public string Base64Data { get; set; }
            public int? Size { get; set; }
        }

        public class MailMessage
        {
            /// <summary>
            /// Get-only and set in the constructor, so callers can add addresses but cannot replace
            /// the list.
            /// </summary>
            public List<string> Addresses { get; }
            public MailDirection Direction { get; set; }
            public string To { get; set; }
            public string From { get; set; }
            public string Subject { get; set; }
            public string Body { get; set; }
            /// <summary>
            /// The constructor does not create Properties, so it is null on a new message.
            /// </summary>
            public Properties Properties { get; set; }
            public List<Attachment> Attachments { get; set; }
            public byte[] Data { get; set; }
            public string Base64Data { get; set; }

            public MailMessage()
            {
                Addresses = new List<string>();
                Attachments = new List<Attachment>();
            }
        }
    }

    namespace PersonEntity.Interface
    {
        /// <summary>
        /// A common read-only view over the person entities, and each implementation below returns
        /// a fixed Type.
        /// </summary>
        public interface IPersonEntity
        {
            string Id { get; }
            EntityType Type { get; }
            string FullName { get; }
            string Email { get; }
            string DisplayValue { get; }
        }
    }

    namespace PersonEntity.Implementation
    {
        public class Company : Interface.IPersonEntity
        {
            public string Id { get; set; }
            public EntityType Type { get { return EntityType.Company; } }
            public string FullName { get; set; }
            public string Email { get; set; }

            public string DisplayValue
            {
                // Produces "FullName - Company", with the suffix taken from the enum member name.
                get { return this.FullName + " - " + this.Type.ToString(); }
            }
        }

        public class Customer : Interface.IPersonEntity
        {
            public string Id { get; set; }
            public EntityType Type { get { return EntityType.Customer; } }
            public string FullName { get; set; }
            public string SortName { get; set; }
            public string Email { get; set; }

            public string DisplayValue
            {
                get { return this.FullName + " - " + this.Type.ToString(); }
            }
        }

        public class CustomerContacts : Interface.IPersonEntity
        {
            public string Id { get; set; }
            /// <summary>
            /// Reports EntityType.Customer, so Type alone cannot tell a contact from a Customer and
            /// both labels end in "- Customer".
            /// </summary>
            public EntityType Type { get { return EntityType.Customer; } }
            public string FullName { get; set; }
            public string Email { get; set; }

            public string DisplayValue
            {
                get { return this.FullName + " - " + this.Type.ToString(); }
            }
        }

        public class Employee : Interface.IPersonEntity
        {
            public string Id { get; set; }
            public EntityType Type { get { return EntityType.Employee; } }
            /// <summary>
            /// Joins FirstName and LastName with one space and leaves MiddleName out, so FirstName
            /// "Ann" with a null LastName gives "Ann ".
            /// </summary>
            public string FullName { get { return this.FirstName + " " + this.LastName; } }
            public string Email { get; set; }

            public string DisplayValue
            {
                get { return this.FullName + " - " + Type.ToString(); }
            }

            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string MiddleName { get; set; }
        }

        public class Vendor : Interface.IPersonEntity
        {
            public string Id { get; set; }
            public EntityType Type { get { return EntityType.Vendor; } }
            public string VendorCode { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }

            /// <summary>
            /// Built the same way as Employee's FullName, and VendorCode is not part of FullName or
            /// DisplayValue.
            /// </summary>
            public string FullName { get { return this.FirstName + " " + this.LastName; } }
            public string DisplayValue
            {
                get { return this.FullName + " - " + Type.ToString(); }
            }
        }
    }
}
