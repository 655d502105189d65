/*
 * Draws a trail of ghost copies of the Spine skeleton from a fixed ring of maximumGhosts
 * renderers, adding one every spawnRate seconds unless isRun is set. In plain mode each ghost
 * starts at the skeleton's own place. In standing-fade mode each later ghost is pushed further
 * along (fadeX, fadeY) and given a larger fade value and a darker, more transparent tint, and both
 * reset when the ring wraps. StartRunTime eases stepFade toward maxStepFade with a coroutine,
 * which NormalRun stops.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

[RequireComponent(typeof(SkeletonRenderer))]
public class SkeletonGhostWild : MonoBehaviour
{
    public float spawnRate = 0.05f;
    public Color32 color = new Color32(255, 255, 255, 255);
    public int maximumGhosts = 10;
    public float fadeX;
    public float fadeY;
    public float fadeSpeed = 10;
    public float maxStepFade;
    public float timeMaxSpeed;
    public float stepFade;
    public bool isStandFade;
    public bool isRun;

    private float nextSpawnTime;
    private SkeletonGhostRenderer[] pool;
    /// <summary>
    /// Next ring slot to reuse; it wraps to 0 after the last slot.
    /// </summary>
    private int poolIndex = 0;

    private SkeletonRenderer skeletonRenderer;

    private float _currFade;
    private Color32 _color;

    private void Start()
    {
        skeletonRenderer = GetComponent<SkeletonRenderer>();

        // Initialize ghost pool
        nextSpawnTime = Time.time + spawnRate;
        pool = new SkeletonGhostRenderer[maximumGhosts];

        for (int i = 0; i < maximumGhosts; i++)
        {
            GameObject ghostObj = new GameObject(gameObject.name + " Ghost", typeof(SkeletonGhostRenderer));
            pool[i] = ghostObj.GetComponent<SkeletonGhostRenderer>();
            ghostObj.SetActive(false);
            ghostObj.hideFlags = HideFlags.HideInHierarchy;
            //hide the gameobject in the editor
        }

        _currFade = stepFade;
        _color = color;
    }

    public void StartRunTime()
    {
        isStandFade = true;
        stepFade = 0.01f;
        StartCoroutine(UpdateSpeed(timeMaxSpeed));
    }

    IEnumerator UpdateSpeed(float time)
    {
        for (; ; )
        {
            // Each frame closes a deltaTime*time fraction of the remaining gap, for example about
            // a tenth at 60 fps with a time of 6; the loop ends within 0.0001 of maxStepFade
            // because the lerp never quite reaches it.
            stepFade = Mathf.Lerp(stepFade, maxStepFade, Time.deltaTime * time);
            if (stepFade > maxStepFade - 0.0001f)
                break;

            yield return null;
        }
    }

    public void NormalRun()
    {
        isStandFade = false;
        StopAllCoroutines();
    }

    public void StartRun()
    {
        isStandFade = true;
        stepFade = maxStepFade;
    }

    private void Update()
    {
        if (isRun)
            return;
        if (Time.time >= nextSpawnTime)
        {
            GameObject ghostObj = pool[poolIndex].gameObject;
            if (isStandFade)
            {
                pool[poolIndex].Initialize(skeletonRenderer, _color, fadeSpeed * _currFade);
                ghostObj.transform.parent = transform;
                // The offset grows with _currFade: with fadeX 0.5 and _currFade 2, the ghost sits
                // 1 unit out.
                ghostObj.transform.localPosition = new Vector3(fadeX * _currFade, fadeY * _currFade, 0);

                _currFade += stepFade;
                // Each spawn moves the tint a deltaTime*fadeSpeed fraction toward transparent
                // black, and the byte cast drops the fraction.
                _color.r = (byte)Mathf.Lerp(_color.r, 0, Time.deltaTime * fadeSpeed);
                _color.b = (byte)Mathf.Lerp(_color.b, 0, Time.deltaTime * fadeSpeed);
                _color.g = (byte)Mathf.Lerp(_color.g, 0, Time.deltaTime * fadeSpeed);
                _color.a = (byte)Mathf.Lerp(_color.a, 0, Time.deltaTime * fadeSpeed);
            }
            else
            {
                pool[poolIndex].Initialize(skeletonRenderer, color, fadeSpeed);
                ghostObj.transform.parent = transform;
                ghostObj.transform.localPosition = Vector3.zero;
            }
            ghostObj.transform.localRotation = Quaternion.identity;
            ghostObj.transform.localScale = Vector3.one;
            // The ghost is placed in the skeleton's local space and then unparented, so it keeps
            // that world position while the skeleton moves on.
            ghostObj.transform.parent = null;

            poolIndex += 1;
            if (poolIndex == pool.Length)
            {
                poolIndex = 0;
                // Wrapping the ring restarts the offset and tint, so the trail begins again close
                // to the skeleton.
                _currFade = stepFade;
                _color = color;
            }

            nextSpawnTime = Time.time + spawnRate;
        }
    }
}
