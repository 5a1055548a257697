/*
 * Floating text that drifts and fades out over fadeTime seconds, then destroys itself.
 */
using UnityEngine;

public class ScoreTextScript : MonoBehaviour {

    private float startTime;

    public float fadeTime = 1f;

    private Vector3 moveDirection;

    UILabel label;

    void Start()
    {
        label = GetComponent<UILabel>();
        startTime = Time.time;

        // The direction is scaled only by the first frame's deltaTime, so the step per frame is
        // fixed and the drift speed depends on frame rate.
        moveDirection = new Vector3(
            Random.Range(-0.5f, 0.5f) * Time.deltaTime, 
            Random.Range(0.1f, 0.4f) * Time.deltaTime, 
            0);
    }

    void Update()
    {
        transform.Translate(moveDirection);
        float alphaValue = 1f - (Time.time - startTime) / fadeTime;
        // Alpha falls linearly. With fadeTime 1, the label is at 0.75 after a quarter of a second.
        label.alpha = alphaValue;

        if (alphaValue <= 0)
        {
            Destroy(gameObject);
        }
    }

}
