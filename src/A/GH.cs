/*
 * Contract whose methods take a SharedState, along with a marketplace item (three also take a
 * level), an IH entry or an int; C takes a JH handler instead.
 */
namespace A {
    public interface GH
    {
        void C(JH handler);

        void D(EMarketplaceItem item, int level, SharedState state);

        void E(EMarketplaceItem item, int level, SharedState state);

        void F(EMarketplaceItem item, int level, SharedState state);

        void G(EMarketplaceItem item, SharedState state);

        void H(IH entry, SharedState state);

        void I(int value, SharedState state);
    }
}
