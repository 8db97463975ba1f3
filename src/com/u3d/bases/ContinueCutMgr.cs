namespace com.u3d.bases
{
    /// <summary>The combo of hits a role's controller keeps (BaseControler.ContCutMgr).</summary>
    public class ContinueCutMgr : UnityEngine.MonoBehaviour
    {
    }
}
