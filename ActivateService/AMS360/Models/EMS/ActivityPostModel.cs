/*
 * The request body that EmsService.CreateActivity posts as JSON. It names the target entity,
 * optional policy, customer and claim ids, dates, text, and a list of attachments.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class ActivityPostModel
    {
        public string EntityId{ get;set;}
        public string EntityType{ get;set;}
        public System.Nullable<System.Guid> PolicyId {get; set;}
        public System.Nullable<System.Guid> CustomerId {get; set;}
        public string AgencyNumber  {get; set;}
        public string Action  {get; set;}
        public string Description  {get; set;}
        public System.Nullable<System.DateTime> EndEffDate  {get; set;}
        public System.DateTime TransactionDate  {get; set;}
        public string TransactionComment  {get; set;}
        /// <summary>
        /// A value other than Guid.Empty sends the post to activity/claim; null or Guid.Empty sends
        /// it to activity.
        /// </summary>
        public System.Nullable<System.Guid> ClaimId  {get; set;}
        public string ClaimText { get;set;}
        public System.Nullable<System.DateTime> ClaimDate { get;set;}
        public System.Collections.Generic.List<ActivityAttachmentPostModel> Attachments { get; set; }
    }
}
