/*
 * Declares BaseNames in Lexic as a class with no members.
 */
namespace Lexic
{
    public class BaseNames
    {
    }
}
