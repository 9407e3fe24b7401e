/*
 * Places copies of a prefab along the spline of each street in StreetMngr's queue, spread across
 * three lanes at a fixed height, and spreads the work over frames. UpdateJet loops forever. Each
 * time round, it finds the street after the one last filled, which it tracks by instance ID.
 * JetNext then places one copy per call, every `space` units, until the distance passes that
 * spline's length. The leftover distance carries into the next street, so spacing stays even
 * across street joins; disabling stops the coroutine and destroys every street's jet container.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 吹风
/// </summary>
[ExecuteInEditMode]
public class AirJet : MonoBehaviour
{
    private const string JET_SPRITES = "Jet Sprites";

    public GameObject prefab;

    public int currentStreetInsID = -1;

    public int batchRefreshCount = 10;

    public float waitTime = 0.001f;

    /// <summary>
    /// 在轨道上方的吹风高度
    /// </summary>
    public float height = 2.0f;

    /// <summary>
    /// 每帧吹风间隔
    /// </summary>
    public float space = 1.50f;

    public int segmentMemberCount = 6;

    private float offset;

    private int stageIndex;

    private int stageStep;

    /// <summary>
    /// Returns the queue index just after the street whose instance ID matches currentStreetInsID,
    /// or 0 when none matches, so an unknown or -1 ID starts from the front of the queue.
    /// </summary>
    private int GetCurrentStreetStartIndex()
    {
        var queue = SingleBehaviour<StreetMngr>.main.queue;

        for (int i = 0; i < queue.Count; ++i)
        {
            var street = queue.Get(i);

            if (street.GetInstanceID() == currentStreetInsID)
            {
                return i + 1;
            }
        }

        return 0;
    }

    public IEnumerator UpdateJet()
    {
        // 从当前Street下一个轨迹开始刷？
        while (true)
        {
            var batchJetCount = 0;

            var queue = SingleBehaviour<StreetMngr>.main.queue;

            var index = GetCurrentStreetStartIndex();

            if (index < queue.Count)
            {
                var street = queue.Get(index);

                currentStreetInsID = street.GetInstanceID();

                var jetParent = street.transform.GetOrCreateChild(JET_SPRITES);
                // Each call places one copy; after batchRefreshCount + 1 copies (11 with the
                // default 10) the loop waits waitTime before going on.
                while (JetNext(street.firstSpline, jetParent))
                {
                    if (batchRefreshCount < ++batchJetCount)
                    {
                        batchJetCount = 0;
                        yield return new WaitForSeconds(waitTime);
                    }
                }
                // Skips the wait, so the next street in the queue, if there is one, is filled
                // straight away.
                continue;
            }

            yield return new WaitForSeconds(waitTime);
        }
    }

    private void Clean()
    {
        var queue = SingleBehaviour<StreetMngr>.main.queue;

        for (int i = 0; i < queue.Count; ++i)
        {
            var parent = queue.Get(i).transform.FindChild(JET_SPRITES);
            if (null != parent)
            {
                CreateUtility.Destroy(parent.gameObject);
            }
        }
    }

    private void OnEnable()
    {
        // StartCoroutine runs the body up to its first yield before the next line, so that first
        // pass uses the currentStreetInsID held beforehand.
        StartCoroutine(UpdateJet());

        currentStreetInsID = SingleBehaviour<StreetMngr>.main.queue.Get(0).GetInstanceID();
    }

    private void OnDisable()
    {
        // Stopping first keeps the coroutine from rebuilding containers that Clean is about to
        // destroy.
        StopAllCoroutines();
        Clean();
    }

    private bool JetNext(CurvySpline spline, Transform parent)
    {
        if (parent == null)
        {
            Debug.LogError("AirJet跟不上路面刷新速度!");
            return false;
        }

        // offset is the distance along this spline at which the next copy goes.
        if (offset <= spline.Length)
        {
            var pos0 = new Vector2(stageIndex * spline.stageWidth, height);

            // pos0 is built before the change, so the lane switches after the copies placed at
            // stageStep 0, 6, 12 and so on (with segmentMemberCount 6).
            if (stageStep++ % segmentMemberCount == 0)
            {
                // Maps lanes -1..1 to 0..2, adds 1 or 2 (the int Random.Range excludes 3) and
                // wraps, so the lane always moves: from 0, (0+1+1)%3-1 = 1 or (0+1+2)%3-1 = -1.
                stageIndex = (stageIndex + 1 + UnityEngine.Random.Range(1, 3)) % 3 - 1;
            }

            Vector3 pos = spline.GetPointByDistance(offset, pos0);
            GameObject obj = CreateUtility.CloneTo(prefab, parent);
            obj.transform.position = pos;
            offset += space;
            return true;
        }

        // Keeps the overshoot: with length 10 and offset ending at 10.5, the next spline starts at
        // 0.5.
        offset -= spline.Length;
        return false;
    }
}
