/*
 * Spawns a burst of confetti pieces from a template under this object, moves them outward with
 * spin and a late fade over animationTime seconds, then destroys the whole object. Start allocates
 * and fills the pieces, and Update feeds every piece one shared progress value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIConfettiController : MonoBehaviour
{
    /// <summary>
    /// Holds its own copy of the color so the alpha can be changed and written back to the Image.
    /// </summary>
    public class Confetti
    {
        public Transform transform;
        public Image image;
        public Color color;
        public Vector2 positionTarget;
        public float rotationSpeed;
        public float fadeOutThreshold;

        public void Update(float progress, float angularDrag = 0)
        {
            // Eases out: the position fraction is p(2-p), so progress 0.5 already puts a piece
            // three quarters of the way to its target.
            transform.localPosition = Vector2.Lerp(Vector2.zero, positionTarget, progress * (2 - progress));
            float currZ = transform.eulerAngles.z + Time.deltaTime * rotationSpeed;
            transform.eulerAngles = new Vector3(0, 0, currZ);
            // Drag is subtracted once per call, so spin slows per frame rather than per second.
            rotationSpeed -= angularDrag;

            if (progress >= fadeOutThreshold)
            {
                // Alpha runs from 1 at the threshold down to 0 at progress 1; with threshold 0.6,
                // progress 0.8 gives alpha 0.5.
                color.a = Mathf.Lerp(1, 0, (progress - fadeOutThreshold) / (1-fadeOutThreshold));
                image.color = color;
            }
        }
    }

    public GameObject template;
    public Sprite[] sprites;
    public Color[] colors;
    public int maxConfetti;
    public float movementRange;
    public float minScale;
    public float maxScale;
    public float rotationSpeedMin;
    public float rotationSpeedMax;
    public float angularDrag;
    private float animationProgress;
    private float animationTimeElapsed;
    public float animationTime;
    public float fadeOutProgressThreshold;
    private Confetti[] confetti;

    void Start()
    {
        confetti = new Confetti[maxConfetti];
        Gen();
    }

    // Update is called once per frame
    void Update()
    {
        if (animationProgress <= 1)
        {
            foreach(var c in confetti)
            {
                c.Update(animationProgress, angularDrag);
            }
        } else
        {
            Destroy(gameObject);
        }

        // Progress advances after drawing, so the first frame draws at 0 and the object is
        // destroyed on the first frame after progress passes 1.
        animationTimeElapsed += Time.deltaTime;
        animationProgress = animationTimeElapsed / animationTime;
    }

    public void Gen()
    {
        for (int i = 0; i < maxConfetti; i++)
        {
            GameObject obj = Instantiate(template, gameObject.transform);
            Vector2 pos = Random.insideUnitCircle * movementRange;
            float rotationSpeed = Random.Range(rotationSpeedMin, rotationSpeedMax);
            Image image = obj.GetComponent<Image>();
            float scale = Random.Range(minScale, maxScale);
            obj.transform.localScale = new Vector3(scale, scale, scale);

            image.sprite = sprites[Random.Range(0, sprites.Length)];
            image.color = colors[Random.Range(0, colors.Length)];

            confetti[i] = new Confetti
            {
                transform = obj.transform,
                image = image,
                color = image.color,
                positionTarget = pos,
                rotationSpeed = rotationSpeed,
                fadeOutThreshold = fadeOutProgressThreshold
            };
        }
    }
}
