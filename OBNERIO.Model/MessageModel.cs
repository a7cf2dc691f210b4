/*
 * Holds one message record of eleven text values, each exposed by a property that stores and
 * returns it unchanged. There is one const per property name, and every constant here matches a
 * property exactly. Values can be set in any order and nothing links one to another.
 */
using System;

namespace OBNERIO.Model
{
    /// <summary>
    /// MessageModel:实体类
    /// </summary>
    [Serializable]
    public class MessageModel
    {
        /// <summary>
        /// These are const, so callers receive the string values at compile time and must be
        /// rebuilt to see an edit here.
        /// </summary>
        public const string fAddress = "Address";
        public const string fAddTime = "AddTime";
        public const string fCompany = "Company";
        public const string fContent = "Content";
        public const string fEmail = "Email";
        public const string fId = "Id";
        public const string fMobile = "Mobile";
        public const string fReply = "Reply";
        public const string fReplyTime = "ReplyTime";
        public const string fTypes = "Types";
        public const string fUserName = "UserName";

        /// <summary>
        /// The constructor assigns nothing, so all eleven fields are null on a new instance.
        /// </summary>
        public MessageModel()
        { }
        #region Model
        /// <summary>
        /// Serializable makes the runtime store these private fields by name, so renaming one
        /// breaks reading data written with the old name.
        /// </summary>
        private string _Address;
        private string _AddTime;
        private string _Company;
        private string _Content;
        private string _Email;
        private string _Id;
        private string _Mobile;
        private string _Reply;
        private string _ReplyTime;
        private string _Types;
        private string _UserName;
        public string Address
        {
            set { _Address = value; }
            get { return _Address; }
        }
        public string AddTime
        {
            set { _AddTime = value; }
            get { return _AddTime; }
        }
        public string Company
        {
            set { _Company = value; }
            get { return _Company; }
        }
        public string Content
        {
            set { _Content = value; }
            get { return _Content; }
        }
        /// <summary>
        /// Email and Mobile are plain strings, so no format is checked and any text, empty or null,
        /// is kept as given.
        /// </summary>
        public string Email
        {
            set { _Email = value; }
            get { return _Email; }
        }
        public string Id
        {
            set { _Id = value; }
            get { return _Id; }
        }
        public string Mobile
        {
            set { _Mobile = value; }
            get { return _Mobile; }
        }
        /// <summary>
        /// Reply and ReplyTime are independent. Setting one leaves the other unchanged, and nothing
        /// requires ReplyTime to be filled when Reply is.
        /// </summary>
        public string Reply
        {
            set { _Reply = value; }
            get { return _Reply; }
        }
        public string ReplyTime
        {
            set { _ReplyTime = value; }
            get { return _ReplyTime; }
        }
        /// <summary>
        /// Types is a single string, not a collection, so several values would have to be packed
        /// into one string by the caller.
        /// </summary>
        public string Types
        {
            set { _Types = value; }
            get { return _Types; }
        }
        public string UserName
        {
            set { _UserName = value; }
            get { return _UserName; }
        }
        #endregion Model

    }
}
