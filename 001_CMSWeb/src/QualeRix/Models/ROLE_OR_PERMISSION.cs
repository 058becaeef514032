namespace QualeRix.Models
{
    /// <summary>
    /// The roles of the admission admin screens (the period screens use 1004). A user holds a role
    /// when its number is in the user's ROLES (table USERS); see CMSUtil.CheckAdRole.
    /// </summary>
    public enum ROLE_OR_PERMISSION
    {
        ADMISSION_INDEX = 1001,
        ADMISSION_INPUT_INFO = 1002,
        ADMISSION_PRINT = 1003,
    }
}
