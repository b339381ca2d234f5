/*
 * Declares String_Func, an empty class in the PersonalLibrary namespace.
 */
namespace PersonalLibrary
{
    public class String_Func
    {
    }
}
