/*
 * Model class with no properties or behaviour.
 */
namespace ZoomLa.Model
{
    public class M_ProjectType
    {
    }
}
