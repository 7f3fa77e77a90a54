/*
 * Each translatable text is named by a string constant whose value equals its name, and callers
 * pass LanguageKey.X to LanguageUtil.GetInstance().GetValue, so a mistyped key fails at compile
 * time. Only the value reaches GetValue. Renaming a constant is therefore harmless, while changing
 * its string changes which text is looked up. The constants are kept in alphabetical order.
 */
namespace Language
{
    /// <summary>
    /// The keys of the program's texts (Language/vi.json).
    /// </summary>
    public static class LanguageKey
    {
        public const string ADMIN_CHECK_CERT_NEW = "ADMIN_CHECK_CERT_NEW";
        public const string BTN_CLOSE = "BTN_CLOSE";
        public const string CA_CERT_NOT_FOUND = "CA_CERT_NOT_FOUND";
        public const string CERT_STATUS = "CERT_STATUS";
        /// <summary>
        /// These two are chosen by whether the PIN reset returns 0. Success is shown as an info
        /// message and failure as an error message.
        /// </summary>
        public const string CHANGE_PIN_FAIL = "CHANGE_PIN_FAIL";
        public const string CHANGE_PIN_SUCCESS = "CHANGE_PIN_SUCCESS";
        public const string CHANGING_PIN = "CHANGING_PIN";
        public const string DIALOG_CONNECTING_TOKEN = "DIALOG_CONNECTING_TOKEN";
        public const string DIALOG_TOKEN_NOT_FOUND = "DIALOG_TOKEN_NOT_FOUND";
        public const string ERROR = "ERROR";
        public const string ERROR_ON_CHECKOCSP = "ERROR_ON_CHECKOCSP";
        /// <summary>
        /// DownloadUpdatePackage writes this into its percentage text in two cases: when the update
        /// address cannot be parsed, and when the download ends with an error.
        /// </summary>
        public const string FAIL_LOAD_DATA = "FAIL_LOAD_DATA";
        public const string FIELD_IS_REQUIRED = "FIELD_IS_REQUIRED";
        public const string HARDWARE_IND = "HARDWARE_IND";
        public const string INFO_CERT_LOADING = "INFO_CERT_LOADING";
        public const string INFO_CERT_LOADING_ERROR = "INFO_CERT_LOADING_ERROR";
        public const string INPUT_USER_PIN = "INPUT_USER_PIN";
        /// <summary>
        /// ChangeUserPIN replaces the literal word "NUMBER" in this text with the token's minimum
        /// PIN length, so every translation must keep that word. For example, with a minimum of 6
        /// the message shows 6.
        /// </summary>
        public const string INPUT_USER_PIN_ERROR = "INPUT_USER_PIN_ERROR";
        /// <summary>
        /// This becomes the setup button's caption once the package has downloaded, at the same
        /// moment the button's click switches from cancelling to installing.
        /// </summary>
        public const string INSTALL_UPDATE_PACKAGE = "INSTALL_UPDATE_PACKAGE";
        public const string INVALID_CERT_PROFILE = "INVALID_CERT_PROFILE";
        public const string INVALID_EMAIL_FORMAT = "INVALID_EMAIL_FORMAT";
        public const string INVALID_PHONE_FORMAT = "INVALID_PHONE_FORMAT";
        public const string INVALID_USER_PIN = "INVALID_USER_PIN";
        public const string INVALID_VALIDITY_TIME = "INVALID_VALIDITY_TIME";
        public const string ISSUE_CERT = "ISSUE_CERT";
        public const string LANG_OCSP_CHECKING = "LANG_OCSP_CHECKING";
        /// <summary>
        /// This is the first text of the loading dialog in ChangeUserPIN. CHANGING_PIN replaces it
        /// once all three PIN checks have passed.
        /// </summary>
        public const string LOADING_CHANGE_PIN = "LOADING_CHANGE_PIN";
        public const string MENU_OCSP_CHECK = "MENU_OCSP_CHECK";
        public const string MENU_REQ_EXTEND_CERT = "MENU_REQ_EXTEND_CERT";
        public const string MENU_TOKEN_INFO = "MENU_TOKEN_INFO";
        public const string MENU_VIEW_CERT = "MENU_VIEW_CERT";
        public const string MENU_VIEW_SERIAL = "MENU_VIEW_SERIAL";
        public const string MESSAGE = "MESSAGE";
        public const string NOT_FOUND_DATA = "NOT_FOUND_DATA";
        public const string OCSP_URI_NOT_FOUND = "OCSP_URI_NOT_FOUND";
        /// <summary>
        /// Shown when the new PIN and its confirmation differ. This check runs only after the
        /// length rule has passed.
        /// </summary>
        public const string PIN_AND_CONFIRM_PIN_NOT_MATCH = "PIN_AND_CONFIRM_PIN_NOT_MATCH";
        public const string PRIVATE_MEMFREE = "PRIVATE_MEMFREE";
        public const string PROCESSING = "PROCESSING";
        public const string PUBLIC_MEMFREE = "PUBLIC_MEMFREE";
        public const string RENEW_CERT_FAIL = "RENEW_CERT_FAIL";
        public const string RENEW_CERT_IMPORT_ERROR = "RENEW_CERT_IMPORT_ERROR";
        public const string RENEW_CERT_SUCCESS = "RENEW_CERT_SUCCESS";
        public const string RENEW_CHOOSE_OPTION = "RENEW_CHOOSE_OPTION";
        public const string RENEW_CSR_LOADING = "RENEW_CSR_LOADING";
        public const string RENEW_CSR_LOADING_ERROR = "RENEW_CSR_LOADING_ERROR";
        public const string SENDING_REQUEST = "SENDING_REQUEST";
        public const string SENDING_UNLOCK_PIN_REQUEST = "SENDING_UNLOCK_PIN_REQUEST";
        public const string SERIAL_COPY_BTN = "SERIAL_COPY_BTN";
        public const string SERIAL_COPY_SUCCESS = "SERIAL_COPY_SUCCESS";
        public const string SERIAL_TITLE = "SERIAL_TITLE";
        public const string SP_SELECT = "SP_SELECT";
        public const string SP_SELECT_TIME = "SP_SELECT_TIME";
        public const string SYSTOOL_BTN_CHANGE_PIN = "SYSTOOL_BTN_CHANGE_PIN";
        public const string SYSTOOL_BTN_OPEN = "SYSTOOL_BTN_OPEN";
        public const string SYSTOOL_BTN_REQUEST = "SYSTOOL_BTN_REQUEST";
        public const string SYSTOOL_CHANGE_PIN_DESC = "SYSTOOL_CHANGE_PIN_DESC";
        public const string SYSTOOL_CHANGE_PIN_TITLE = "SYSTOOL_CHANGE_PIN_TITLE";
        public const string SYSTOOL_OPEN_LOCK_DESC = "SYSTOOL_OPEN_LOCK_DESC";
        public const string SYSTOOL_OPEN_LOCK_TITLE = "SYSTOOL_OPEN_LOCK_TITLE";
        public const string SYSTOOL_UPDATE_INFO_BTN = "SYSTOOL_UPDATE_INFO_BTN";
        public const string SYSTOOL_UPDATE_INFO_TITLE = "SYSTOOL_UPDATE_INFO_TITLE";
        public const string SYSTOOL_UPDATE_INFO_TITLE_DESC = "SYSTOOL_UPDATE_INFO_TITLE_DESC";
        public const string TECHNICAL_SUPPORT = "TECHNICAL_SUPPORT";
        public const string TOKEN_AUTHOR = "TOKEN_AUTHOR";
        public const string TOKEN_CONNECTING = "TOKEN_CONNECTING";
        public const string TOKEN_LOCKED = "TOKEN_LOCKED";
        public const string TOKEN_NAME = "TOKEN_NAME";
        public const string TOKEN_NOT_FOUND = "TOKEN_NOT_FOUND";
        public const string TOKEN_SERIAL_TITLE = "TOKEN_SERIAL_TITLE";
        public const string TOKEN_UNPLUGGED = "TOKEN_UNPLUGGED";
        public const string TRAY_ICON_STATUS_TOKEN_CONNECTED = "TRAY_ICON_STATUS_TOKEN_CONNECTED";
        public const string UPDATER_GETTING_INFO = "UPDATER_GETTING_INFO";
        public const string UPDATE_CUSTOMER_INFO_FAIL = "UPDATE_CUSTOMER_INFO_FAIL";
        public const string UPDATE_CUSTOMER_INFO_SUCCESS = "UPDATE_CUSTOMER_INFO_SUCCESS";
        public const string UPDATE_NEW_CERT = "UPDATE_NEW_CERT";
        public const string USB_TOKEN_LOCKED = "USB_TOKEN_LOCKED";
        public const string VERIFYING = "VERIFYING";
        public const string VERSION = "VERSION";
        public const string WARNING = "WARNING";
        /// <summary>
        /// Shown when the token rejects the current PIN, before the new PIN is validated at all.
        /// </summary>
        public const string WRONG_PIN_MESSAGE = "WRONG_PIN_MESSAGE";
        public const string YEAR_IND = "YEAR_IND";
    }
}
