// Stand-in for the BJ singleton: the same singleton as MoreMountains' under another name, so both
// names reach one instance.
using UnityEngine;

namespace BJ
{
    public class PersistentSingleton<T> : MoreMountains.Tools.PersistentSingleton<T> where T : Component { }
}
