using UnityEngine;

/// <summary>
/// Turns a held left-button drag over grass into pushes along the drag direction, at most once per
/// interval seconds.
/// </summary>
public class MyMouseInput : MonoBehaviour
{

    public float interval = 1f;

    public float force = 2f;


    public int range = 1;

    public float lerp = 4f;

    private float _timer;

    private Vector3 pos;

    private Ray ray;

    private RaycastHit castResult;

    private void Update()
    {
        this._timer -= Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            // The press only records a start point; no force is given on the first frame. A new
            // press starts a new drag, so the interval left from the last push does not hold it back.
            this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(this.ray, out this.castResult))
            {
                GameObject gameObject = this.castResult.transform.gameObject;
                if (gameObject.CompareTag("Grass"))
                {
                    this.pos = this.castResult.point;
                }
            }
            this._timer = this.interval;
        }
        else if (Input.GetMouseButton(0))
        {
            if (this._timer <= 0f)
            {
                this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(this.ray, out this.castResult))
                {
                    GameObject gameObject = this.castResult.transform.gameObject;
                    if (gameObject.CompareTag("Grass"))
                    {
                        // Drag direction is the step from the last recorded hit, which is the
                        // press point or the previous push.
                        Vector3 direction = this.castResult.point - this.pos;
                        this.pos = this.castResult.point;
                        gameObject.GetComponent<InteractGrass>().AddForce(this.castResult.point, this.force, this.range, this.lerp, direction);
                    }
                }
                this._timer = this.interval;
            }
        }
    }
}
