using UnityEngine;

/// <summary>
/// A bird sent by MatchThreeFeeder: flies back and forth between minPosition and maxPosition,
/// starting toward targetPosition, and reports its kind to the match-three manager when clicked.
/// </summary>
public class BirdTraversing : MonoBehaviour {

    public MatchThreeManager.MatchBird birdType;
    public Vector2 minPosition;
    public Vector2 maxPosition;
    public float speed = 1f;
    public Vector2 targetPosition;
    public MatchThreeManager matchThreeManager;

    void Update() {
        // Turns around within 0.2 units of the point it flies to, as Traversing does.
        if (Vector3.Distance(transform.position, targetPosition) < 0.2f) {
            targetPosition = targetPosition.Equals(maxPosition) ? minPosition : maxPosition;
        }

        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * speed);
    }

    /// <summary>
    /// Destroying the bird lets its feeder send the next one.
    /// </summary>
    private void OnMouseUpAsButton() {
        matchThreeManager.Match(birdType);
        Destroy(gameObject);
    }
}
