using UnityEngine;

namespace Stores {
    /// <summary>
    /// Created by singleHandler at the start of a round; holds nothing yet.
    /// </summary>
    public class timeTracker : ScriptableObject {
    }
}
