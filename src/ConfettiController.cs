/*
 * Each left mouse press spawns a burst of children copied from a template, and each child gets a
 * random scale, sprite, color, impulse push and a fixed spin.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ConfettiController : MonoBehaviour
{
    public GameObject template;
    public Sprite[] sprites;
    public Color[] colors;

    public int maxParticles;
    public float minScale;
    public float maxScale;

    public float xForceMin;
    public float xForceMax;
    public float yForceMin;
    public float yForceMax;

    public float torque;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Spray();
        }
    }

    public void Spray()
    {
        for (int i = 0; i < maxParticles; i++)
        {
            // The template must carry a SpriteRenderer and a Rigidbody2D, or the lookups below
            // return null.
            var confetti = Instantiate<GameObject>(template, gameObject.transform);
            var spriteRenderer = confetti.GetComponent<SpriteRenderer>();
            var rb = confetti.GetComponent<Rigidbody2D>();

            var randomScale = UnityEngine.Random.Range(minScale, maxScale);
            confetti.transform.localScale = new Vector3(randomScale, randomScale, randomScale);

            // The integer Range excludes its maximum, so indexes stay in bounds, but an empty
            // array throws.
            spriteRenderer.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
            spriteRenderer.color = colors[UnityEngine.Random.Range(0, colors.Length)];

            // A random sign per axis mirrors the force range: with xForceMin 2 and xForceMax 5,
            // the x push lands in -5..-2 or 2..5.
            var randomXDirection = UnityEngine.Random.value < 0.5f ? 1 : -1;
            var randomYDirection = UnityEngine.Random.value < 0.5f ? 1 : -1;

            rb.AddForce(
                new Vector2(
                    UnityEngine.Random.Range(xForceMin, xForceMax) * randomXDirection,
                    UnityEngine.Random.Range(yForceMin, yForceMax) * randomYDirection
                ),
                ForceMode2D.Impulse
            );
            
            // Every particle gets the same torque, so all spin one way.
            rb.AddTorque(torque, ForceMode2D.Impulse);

        }
    }
}
