/*
 * Enum with two members: C is 0 and D is 1.
 */
namespace A {
    public enum SL
    {
        C,
        D
    }
}
