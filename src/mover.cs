/*
 * Moves its object along a projectile arc to a target point. Start_now fixes the start and target
 * positions, then solves for the flight time and launch speed that reach the target at the given
 * angle. Update places the object on the arc each frame until that time passes, then optionally
 * removes the script, snaps to the target and fires _OnTimeOut once.
 */
using UnityEngine;

public class mover : MonoBehaviour
{

    public bool autostart;
    public bool autodestoryScript;
    public bool autosnep;


    public GameObject target;
    public Vector3 myVector_;
    public float g;
    public float radius;
    public float deltra_rang;

    public float time_foc;
    public EventDelegate _OnTimeOut;

    Vector3 posme;
    float displacement_horizontal;
    float displacement_vertical;
    float Sx;            // the displacement in horizontal direction
    float Sy;            // the displacement in vertical direction
    float Ang;            // angle of projection
    float u;
    bool start;
    float time_;

    Vector2 PostionStart;

    bool _Execute;

    void Start()
    {
        if (autostart)
        {
            Start_now();
        }
    }

    public void Start_now()
    {
        start = true;
        _Execute = false;
        time_ = 0;
        PostionStart.x = gameObject.transform.position.x;
        PostionStart.y = gameObject.transform.position.y;
        if (target != null)
        {
            myVector_ = target.transform.position;
        }
        Sx = myVector_.x - gameObject.transform.position.x + deltra_rang;
        Sy = myVector_.y - gameObject.transform.position.y;
        // The launch angle in degrees is 180 minus radius, so a radius of 135 gives 45°.
        Ang = 180 - radius;
        // g is entered as a positive size and kept negative from here on, however often this runs.
        g = -Mathf.Abs(g);
        // Solves Sy = Sx·tan(Ang) + ½·g·t² for t. With Sx 10, Sy 0, radius 135 and g 10, Ang is
        // 45, t = √(2·(0−10)/−10) ≈ 1.414, and u ≈ 10. If the target lies above the line at that
        // angle, the root is taken of a negative number, time_foc is NaN, and Update goes straight
        // to the end branch.
        time_foc = Mathf.Sqrt(2 * (Sy - Sx * Mathf.Tan(Ang * Mathf.PI / 180)) / g);
        // u is chosen so the horizontal displacement at time_foc equals Sx.
        u = Sx / (time_foc * Mathf.Cos(Ang * Mathf.PI / 180));
    }


    void Update()
    {
        if (!start)
        {
            return;
        }
        time_ += Time.deltaTime;
        if (time_ <= time_foc)
        {
            // The position is set absolutely from PostionStart each frame.
            displacement_horizontal = u * Mathf.Cos(Ang * Mathf.PI / 180) * time_;
            posme = gameObject.transform.position;
            posme.x = PostionStart.x + displacement_horizontal;
            displacement_vertical = u * Mathf.Sin(Ang * Mathf.PI / 180) * time_ + 0.5f * g * Mathf.Pow(time_, 2);
            posme.y = PostionStart.y + displacement_vertical;
            this.transform.position = posme;
        }
        else
        {
            if (autodestoryScript)
            {
                // Destroy takes effect at the end of the frame, so the snap and callback below
                // still run.
                UnityEngine.Object.Destroy(this);
            }
            if (autosnep)
            {
                // Snaps to the point captured in Start_now, not to the target's current position.
                gameObject.transform.position = myVector_;
            }
            // Until the script is destroyed, this branch runs every frame, so _Execute limits the
            // callback to one call.
            if (_Execute == false)
            {
                _Execute = true;
                if (_OnTimeOut != null)
                {
                    _OnTimeOut.Execute();
                }
            }
        }
    }

}
