/*
 * Holds an inspector-set array of marketplace items on a component.
 */
using UnityEngine;
using P31RestKit;

public class ValidMarketplaceItems : MonoBehaviour
{
    public EMarketplaceItem[] m_validItemsArray;
}
