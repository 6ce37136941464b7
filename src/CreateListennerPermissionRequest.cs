/*
 * A request carrying a user code, a numeric user id, a password and a flag for clearing
 * permission, built on ReqBaseO; ToString lists every public property through
 * GeneralFunctions.GetPropsInfo.
 */
using System;
using BrileVo.Common.Attributes;

namespace BrileVo.Common
{
    public class CreateListennerPermissionRequest : ReqBaseO
    {
        private String userCode;
        private long userId;
        private String userPassword;
        private bool clearPermission;
        [NumericalString]
        [Mandatory]
        public String UserCode { get { return userCode; } set { userCode = value; } }
        [Mandatory]
        public long UserId { get { return userId; } set { userId = value; } }
        /// <summary>
        /// Hidden makes GetPropsInfo print asterisks in place of the password, so it never shows in
        /// ToString output.
        /// </summary>
        [Hidden]
        [Mandatory]
        public String UserPassword { get { return userPassword; } set { userPassword = value; } }

        public bool isClearPermission { get { return clearPermission; } set { clearPermission = value; } }

        public override string ToString()
        {
            return GeneralFunctions.GetPropsInfo(this);
        }
    }
}
