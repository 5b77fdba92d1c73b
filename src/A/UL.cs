/*
 * Enum with two members: C is 0, which is also its default, and D is 1.
 */
namespace A {
    public enum UL
    {
        C,
        D
    }
}
