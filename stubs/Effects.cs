// Stand-in for two art plug-ins: Coffee.UIExtensions.UIShiny (a shine on UI images) and the
// EffectSettings of the laser beam effect. They are components with the members the scripts set;
// nothing is drawn.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIShiny : MonoBehaviour { }
}

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
    public bool ISEnemy;
}
