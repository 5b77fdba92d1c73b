using UnityEngine;

namespace App.Battle2
{
    /// <summary>
    /// The names the targeting manager uses for taking and returning pooled models.
    /// </summary>
    public sealed partial class ModelLayer
    {
        public Target C(GameObject source)
        {
            return Take(source);
        }

        public void C(Target model)
        {
            Return(model);
        }
    }
}
