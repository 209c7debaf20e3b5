/*
 * Declares a delegate type that fits any method taking no arguments and returning nothing.
 */
namespace Quatevia.ePOP3.Interface.Client
{
    public delegate void SimpleMethodDelegate();

}
