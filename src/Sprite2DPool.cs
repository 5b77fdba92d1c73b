/// <summary>
/// Builds Sprite2D items tied to one World; activation passes the screen size the base pool read at
/// construction, and deactivation defers to the item itself.
/// </summary>
public class Sprite2DPool : Pool<Sprite2D>
{
    private readonly World m_world;

    public Sprite2DPool(World world, int nEstimatedMax)
        : base(nEstimatedMax)
    {
        m_world = world;
    }

    public override Sprite2D AllocateNewDeactivated()
    {
        return new Sprite2D() { World = this.m_world };
    }

    public override void Activate(Sprite2D entity)
    {
        entity.Activate(this.m_fScreenWidth, this.m_fScreenHeight);
    }

    public override void Deactivate(Sprite2D entity)
    {
        entity.Deactivate();
    }
}
