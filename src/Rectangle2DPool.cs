/// <summary>
/// Builds Rectangle2D items tied to one World; activation passes the screen size the base pool read
/// at construction, and deactivation defers to the item itself.
/// </summary>
public class Rectangle2DPool : Pool<Rectangle2D>
{
    private readonly World m_world;

    public Rectangle2DPool(World world, int nEstimatedMax)
        : base(nEstimatedMax)
    {
        m_world = world;
    }

    public override Rectangle2D AllocateNewDeactivated()
    {
        return new Rectangle2D() { World = this.m_world };
    }

    public override void Activate(Rectangle2D entity)
    {
        entity.Activate(this.m_fScreenWidth, this.m_fScreenHeight);
    }

    public override void Deactivate(Rectangle2D entity)
    {
        entity.Deactivate();
    }
}
