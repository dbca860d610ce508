/*
 * Declares a class with no members or behaviour.
 */
namespace ZoomLa.BLL
{
    public class B_ProjectType
    {
    }
}
