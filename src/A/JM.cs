/*
 * Contract of three methods, each receiving only a sender object.
 */
namespace A {
    public interface JM
    {
        void C(object sender);

        void D(object sender);

        void E(object sender);
    }
}
