/*
 * Flattens one message-loop entry together with its message, indicator, lookup names and display
 * hints into a single object. It has only settable properties, no constructor and no logic. Values
 * are copied in by whatever code fills it. Nothing here keeps related fields consistent with each
 * other, such as a DateTime and the separate string kept beside it.
 */
using AppAviationForm.Models.ViewModel;
using System;
using System.Collections.Generic;

namespace AppAviationForm
{
    public class MessageLoopVM
    {
        public Nullable<long> MessageLoopID { get; set; }
        public Nullable<long> MessageID { get; set; }
        /// <summary>
        /// UserID and CNTContent are plain int, so an unset value reads as 0 rather than null. Most
        /// other ids are nullable and must be checked before use.
        /// </summary>
        public int UserID { get; set; }
        public Nullable<bool> IsRead { get; set; }
        public Nullable<int> MSGErsalTypeID { get; set; }
        /// <summary>
        /// CreatedPDate, ReadPDateTime, MessageCreatedPDate, SendPdate, DuPDate and
        /// IndicatorCreatedPDate are strings held beside DateTime fields, and this class does not
        /// derive them from those fields.
        /// </summary>
        public string CreatedPDate { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> Semat_PerssonID { get; set; }
        public string ReadPDateTime { get; set; }
        public string Semat_PerssonFullName { get; set; }
        public Nullable<long> ParentID { get; set; }
        public Nullable<long> ChainID { get; set; }
        public string CreateType { get; set; }
        /// <summary>
        /// MessageCreatedDate and IndicatorCreatedDate are separate from CreatedDate, so one object
        /// carries several creation stamps side by side.
        /// </summary>
        public Nullable<System.DateTime> MessageCreatedDate { get; set; }
        public string CreatedTime { get; set; }
        public string MessageCreatedPDate { get; set; }
        public string MessageCreatedBy { get; set; }
        public string Subj { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Each recipient group comes as a pair of strings, a display value and an ID value. The ID
        /// side is text that nothing here parses or validates.
        /// </summary>
        public string SendTo { get; set; }
        public string SendToID { get; set; }
        public string SendTo_CC { get; set; }
        public string SendTo_CCID { get; set; }
        public string SendTo_BC { get; set; }
        public string SendTo_BCID { get; set; }
        public string Attached { get; set; }
        public string AttachedID { get; set; }
        public Nullable<System.DateTime> SendDate { get; set; }
        public string SendPdate { get; set; }
        /// <summary>
        /// SendTime is a TimeSpan held apart from SendDate, so a reader needing the full send
        /// moment must combine the two.
        /// </summary>
        public Nullable<System.TimeSpan> SendTime { get; set; }
        /// <summary>
        /// DuDay, DuDate, DuPDate, RemainDay and IsDuDay are independent fields, and this class
        /// computes none of them from another.
        /// </summary>
        public Nullable<int> DuDay { get; set; }
        public Nullable<System.DateTime> DuDate { get; set; }
        public string DuPDate { get; set; }
        public string Importance { get; set; }
        public Nullable<int> SenderID { get; set; }
        public Nullable<int> MSGTypeID { get; set; }
        public Nullable<int> DocTypeID { get; set; }
        public Nullable<int> TemplateID { get; set; }
        public Nullable<long> IndicatorID { get; set; }
        public string FileName { get; set; }
        public Nullable<bool> IsArchive { get; set; }
        public Nullable<int> DocStepID { get; set; }
        public Nullable<int> RespondTypeID { get; set; }
        public Nullable<int> DocInputTypeID { get; set; }
        public Nullable<int> SNDIndicatorID { get; set; }
        public Nullable<int> MSGChainTypeID { get; set; }
        public string ReceivedFrom { get; set; }
        public string ReceivedFromID { get; set; }
        public Nullable<int> MessageINTEXTTypeID { get; set; }
        public Nullable<bool> IsSend { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<int> TBLSematID { get; set; }
        public Nullable<int> MessageContentID { get; set; }
        public string Sender { get; set; }
        public int CNTContent { get; set; }
        public string INOUName { get; set; }
        public Nullable<long> IndicatorParentID { get; set; }
        public Nullable<int> IndicatorChainID { get; set; }
        public Nullable<int> Chain { get; set; }
        public string IndicatorCreatedBy { get; set; }
        public Nullable<System.DateTime> IndicatorCreatedDate { get; set; }
        public string IndicatorCreatedPDate { get; set; }
        public Nullable<int> INOUNameID { get; set; }
        public Nullable<int> IndicatorListID { get; set; }
        public string Tarikh { get; set; }
        public string Shomareh { get; set; }
        public string Payvast { get; set; }
        public string Mozoe { get; set; }
        /// <summary>
        /// Ferestande, Girande, Ronevesht, Emza and Tahvil each come as a triple of IDType, ID and
        /// name strings, all free text with no checks.
        /// </summary>
        public string FerestandeIDType { get; set; }
        public string FerestandeID { get; set; }
        public string Ferestande { get; set; }
        public string GirandeIDType { get; set; }
        public string GirandeID { get; set; }
        public string Girande { get; set; }
        public string RoneveshtIDType { get; set; }
        public string RoneveshtID { get; set; }
        public string Ronevesht { get; set; }
        public string EmzaIDType { get; set; }
        public string EmzaID { get; set; }
        public string Emza { get; set; }
        public string TahvilIDType { get; set; }
        public string TahvilID { get; set; }
        public string Tahvil { get; set; }
        public string Ref_Shomareh { get; set; }
        public string Ref_Payvast { get; set; }
        public string Ref_Tarikh { get; set; }
        public Nullable<int> MSGArjahID { get; set; }
        public Nullable<int> MSGAhamiatID { get; set; }
        public Nullable<int> MSGTabagheID { get; set; }
        public Nullable<int> RemainDay { get; set; }
        public string MessageINKUrl { get; set; }
        public string TimeAgo { get; set; }
        public string MSGArjahName { get; set; }
        public string MSGAhamiatName { get; set; }
        public string MSGTabagheName { get; set; }
        public string FirstAttachURL { get; set; }
        public Nullable<System.DateTime> ReadDate { get; set; }
        /// <summary>
        /// IsReadText, IsReadColor, IsBold and DuDateColor are strings, not bools, so they hold
        /// ready-to-show values. IsRead itself is a nullable bool, where null differs from false.
        /// </summary>
        public string IsReadText { get; set; }
        public Nullable<bool> IsMessageINKUrl { get; set; }
        public Nullable<bool> IsMessageAttachment { get; set; }
        /// <summary>
        /// This list has no initializer, so it is null on a new instance. A caller must assign a
        /// list before adding attachments.
        /// </summary>
        public List<MessageAttachVM> MessageAttachesSub { get; set; }
        public string FirstAttachURLHTML { get; set; }
        public string FileContentURL { get; set; }
        public string HTMLContent { get; set; }
        public string IsReadColor { get; set; }
        public string IsBold { get; set; }
        public Nullable<bool> IsDuDay { get; set; }
        public string DuDateColor { get; set; }
    }
}
