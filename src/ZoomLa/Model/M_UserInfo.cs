/*
 * Holds the user ID and name that B_User.SeachByID loads from Users.
 */
namespace ZoomLa.Model
{
    public class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}
