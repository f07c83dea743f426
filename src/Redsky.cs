/*
 * Animates a sky sprite with a small scale wobble and, in the editor, names its GameObject after
 * the assigned sprite.
 */
using UnityEngine;


public class Redsky : MonoBehaviour
{
    public SpriteRenderer SpriteRenderer;
    float effectRandomTime;

    Vector3 position;

    void Awake()
    {
        effectRandomTime = Random.value * 2;
        position = transform.position;
    }

    void OnDrawGizmos()
    {
        // Runs while gizmos are drawn, so the rename happens in the editor as soon as a sprite is
        // assigned.
        if (SpriteRenderer.sprite != null && SpriteRenderer.sprite.name != gameObject.name)
        {
            gameObject.name = SpriteRenderer.sprite.name;
        }
    }

    void Update()
    {
        // Scale is recomputed from 1 each frame, so the wobble stays within 1 ± deltaTime, about 1
        // ± 0.017 at 60 fps.
        transform.localScale = Vector3.one + Vector3.one * Mathf.Sin(Time.time) * Time.deltaTime;

        if (position.x < -15)
        {
            position.x = 15;
        }
    }
}
