// Stands in for Unity Standard Assets' ImageEffectBase.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null) m_Material = new Material(null);
            return m_Material;
        }
    }
}
