/*
 * Carries terminal input rules as a flat set of string-valued auto-properties. The rules cover
 * device names, passwords, user IDs, search keys, profile names and playlist names, with one
 * property per subject and constraint. Constraints include minimum length, maximum length, allowed
 * letter classes and whether spaces are allowed. Every limit arrives as text, including numeric
 * ones such as UserPwdMinLength. A validator must therefore parse each limit first and decide what
 * to do when it is absent or not a number.
 */
using System;

namespace WelvaVan
{
    [Serializable]
    public class LoginEPGTerminalParmRespVoPico
    {
        /// <summary>
        /// Limits come in pairs per subject, for example ProfileNameMinLength with
        /// ProfileNameMaxLength. Nothing here checks that the minimum does not exceed the maximum.
        /// </summary>
        public string DeviceNameMinLength { get; set; }
        public string UserPwdMinLength { get; set; }
        public string UserIDMaxLength { get; set; }
        public string SearchKeyNumbers { get; set; }
        public string ProfileNameUpperCaseLetters { get; set; }
        public string DeviceNameNumbers { get; set; }
        public string UserIDLowerCaseLetters { get; set; }
        public string UserPwdSupportSpace { get; set; }
        public string UserPwdUpperCaseLetters { get; set; }
        public string PlaylistNameNumbers { get; set; }
        public string PlaylistNameUpperCaseLetters { get; set; }
        public string UserIDNumbers { get; set; }
        public string ProfileNameMinLength { get; set; }
        public string UserPwdLowerCaseLetters { get; set; }
        public string PlaylistNameMinLength { get; set; }
        public string PlaylistNameMaxLength { get; set; }
        public string ProfileNameMaxLength { get; set; }
        public string DeviceNameSupportSpace { get; set; }
        public string UserPwdNumbers { get; set; }
        public string SearchKeyMinLength { get; set; }
        public string SearchKeySupportSpace { get; set; }
        public string SearchKeyLowerCaseLetters { get; set; }
        public string SearchKeyMaxLength { get; set; }
        public string UserIDUpperCaseLetters { get; set; }
        public string PlaylistNameLowerCaseLetters { get; set; }
        public string UserIDSupportSpace { get; set; }
        public string ProfileNameNumbers { get; set; }
        public string DeviceNameUpperCaseLetters { get; set; }
        public string SearchKeyUpperCaseLetters { get; set; }
        /// <summary>
        /// cfgType names no input subject, unlike every other property in this class.
        /// </summary>
        public string cfgType { get; set; }
        public string ProfileNameOthersLetters { get; set; }
        public string ProfileNameSupportSpace { get; set; }
        public string UserIDMinLength { get; set; }
        public string PlaylistNameSupportSpace { get; set; }
        public string DeviceNameMaxLength { get; set; }
        public string DeviceNameLowerCaseLetters { get; set; }
        public string ProfileNameLowerCaseLetters { get; set; }



        /// <summary>
        /// An untyped object array; whoever reads it must cast or inspect each entry.
        /// </summary>
        public object[] values;
    }
}
