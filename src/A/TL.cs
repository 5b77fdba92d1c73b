/*
 * Enum with three members, C, D and E, numbered 0 to 2.
 */
namespace A {
    public enum TL
    {
        C,
        D,
        E
    }
}
