/*
 * Hands out Text items tied to one World, sized with the stored screen dimensions on activation.
 */
using System;

public class TextPool : Pool<Text>
{
    private readonly World m_world;

    public TextPool(World world, int nEstimatedMax)
        : base(nEstimatedMax)
    {
        m_world = world;
    }

    public override Text AllocateNewDeactivated()
    {
        return new Text() { World = this.m_world };
    }

    public override void Activate(Text entity)
    {
        entity.Activate(this.m_fScreenWidth, this.m_fScreenHeight);

        // Clears any string left from a previous use, so a reused Text starts empty like a new
        // one.
        entity.Value = String.Empty;
    }

    public override void Deactivate(Text entity)
    {
        entity.Deactivate();
    }
}
