/*
 * Keeps a UI element placed over a world-space target. Each instance projects its target every
 * frame through view-projection matrices. These matrices are cached statically once per frame and
 * shared by all instances, so every follower uses the cameras of whichever instance updates first
 * in that frame. In nextEdition mode the point becomes canvas-local coordinates scaled to the
 * standard UI resolution, and an optional controlShow object is shown or parked by its distance
 * from a shared reference point; otherwise the point is mapped straight into the UI camera's world
 * space. Once the target is null the GameObject destroys itself on a later frame.
 */
using UnityEngine;
using UI;
// ======================================================================================
// 
// 跟随对象
// ======================================================================================

public class UIFollowTarget : MonoBehaviour
{
    private bool disableIfInvisible = true;
    /// <summary>
    /// -1 means no removal is scheduled; the first Update that finds target null stores the real
    /// time here, and the object is destroyed once more than delayTime has passed since then.
    /// </summary>
    private float deleteTime = -1f; //-1代表还未入队列

    /// <summary>
    /// Width of the band beyond the reference half-size in which a shown controlShow stays visible;
    /// shared by all instances.
    /// </summary>
    private static float mOutSize = 2.0f;
    private static float mShowScaleSpeed = 0.1f;

    private float mShowScale = 1f;
    /// <summary>
    /// Frame for which simple_mx and mx were last built; static so they are rebuilt once per frame
    /// however many followers exist.
    /// </summary>
    private static int frame = -1;
    private Transform target;
    private Camera gameCamera;
    private Camera uiCamera;
    private Vector3 pos = Vector3.zero;
    /// <summary>
    /// Starts at the origin, so a first projected point that lies off screen still passes the ±2
    /// check and is applied.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;
    /// <summary>
    /// x and y carry the controlShow scale; z starts at 1 from Vector3.forward and is never
    /// changed.
    /// </summary>
    private Vector3 scale = Vector3.forward;

    private string hudResname;

    static private Matrix4x4 simple_mx;
    /// <summary>
    /// Game camera world-to-clip followed by the inverse of the UI camera's, mapping a world point
    /// into the UI camera's world space.
    /// </summary>
    static private Matrix4x4 mx;

    private Transform mTrans;
    /// <summary>
    /// Reference point (xyz) and half-size of its visibility box (w), written by any nextEdition
    /// instance with showHeight above zero and read by every instance that has a controlShow.
    /// </summary>
    static private Vector4 main_role_pos_info = Vector4.zero;
    private float delayTime = 0;

    /// <summary>
    /// While true, Update returns at once and the element stays where it is.
    /// </summary>
    private bool mIsVisible = false;

    private bool nextEdition = false;

    private int showHeight = 0;
    /// <summary>
    /// Shown, hidden and scaled by distance from the reference point; it is parked at local z
    /// -2001, and any z below -2000 counts as hidden.
    /// </summary>
    private GameObject controlShow = null;

    void Awake()
    {
        mTrans = transform;
    }

    public void clearTarget()
    {
        target = null;
    }

    /// <summary>
    /// Reuses a follower already on src, else adds one; nothing happens if either argument is null,
    /// and showHeight keeps its old value.
    /// </summary>
    static public void Create(Transform src, Transform tar)
    {
        if (src == null || tar == null)
        {
            return;
        }

        UIFollowTarget li = src.gameObject.GetComponent<UIFollowTarget>();
        if (li == null)
        {
            li = src.gameObject.AddComponent<UIFollowTarget>();
        }

        li.target = tar;
        li.nextEdition = false;
    }

    static public void Create(Transform src, Transform tar, bool is_next)
    {
        if (src == null || tar == null)
        {
            return;
        }

        UIFollowTarget li = src.gameObject.GetComponent<UIFollowTarget>();
        if (li == null)
        {
            li = src.gameObject.AddComponent<UIFollowTarget>();
        }

        li.target = tar;
        li.nextEdition = is_next;
    }

    /// <summary>
    /// A positive show_height makes this instance publish its target as the shared reference point
    /// every frame.
    /// </summary>
    static public void Create(Transform src, Transform tar, bool is_next, int show_height)
    {
        if (src == null || tar == null)
        {
            return;
        }

        UIFollowTarget li = src.gameObject.GetComponent<UIFollowTarget>();
        if (li == null)
        {
            li = src.gameObject.AddComponent<UIFollowTarget>();
        }

        li.target = tar;
        li.nextEdition = is_next;
        li.showHeight = show_height;
    }

    /// <summary>
    /// Affects every instance; zero or negative arguments leave the current value in place.
    /// </summary>
    static public void ChangeShowScaleSpeed(float show_scale_speed, float out_size)
    {
        if (show_scale_speed > 0)
        {
            mShowScaleSpeed = show_scale_speed;
        }

        if (out_size > 0)
        {
            mOutSize = out_size;
        }
    }

    public void SetGameCamera(Camera ca)
    {
        gameCamera = ca;
    }

    /// <summary>
    /// Cameras are resolved only here, so target must be set before Start runs. Update is called
    /// directly so the element is placed on its first frame.
    /// </summary>
    void Start()
    {
        if (target != null)
        {
            if (gameCamera == null)
            {
                gameCamera = Camera.main;
            }

            if (uiCamera == null)
            {
                GameObject ui_camera_obj = UIManager.Instance.GetUICameraRoot();
                uiCamera = ui_camera_obj.GetComponent<Camera>();
            }
        }
        else
        {
            QLog.LogError("Expected to have 'target' set to a valid transform", this);
            enabled = false;
        }

        Update();
    }

    public void SetVisible(bool val)
    {
        mIsVisible = val;
    }

    void Update()
    {
        if (mIsVisible)
        {
            return;
        }

        // Removal spans two frames: this one records when the target was lost, and a later one
        // destroys the object once delayTime has elapsed.
        if (target == null && deleteTime <= 0)
        {
            deleteTime = Time.realtimeSinceStartup;
            return;
        }

        if (target == null && Time.realtimeSinceStartup - deleteTime > delayTime)
        {
            Destroy(this.gameObject);
            return;
        }

        // Skips the frame while no camera exists; Camera.main is looked up again each frame until
        // one is found.
        if (gameCamera == null)
        {
            gameCamera = Camera.main;
            return;
        }

        // 用frame做编号免去每帧计算
        if (frame != Time.frameCount)
        {
            frame = Time.frameCount;
            simple_mx = gameCamera.projectionMatrix * gameCamera.worldToCameraMatrix;
            mx = uiCamera.projectionMatrix * uiCamera.worldToCameraMatrix;
            mx = mx.inverse * simple_mx;
        }

        if (nextEdition)
        {
            if (showHeight > 0)
            {
                main_role_pos_info.x = target.position.x;
                main_role_pos_info.y = target.position.y;
                main_role_pos_info.z = target.position.z;
                main_role_pos_info.w = showHeight;
            }

            float b;
            float c;
            if (controlShow != null)
            {
                // Scale is the square of mShowScale. With step 0.1 after a reshow at 0.1, it goes
                // 0.04, 0.09, 0.16 and reaches about 1 after nine steps.
                if (mShowScale < 1 && controlShow.transform.localPosition.z > -2000)
                {
                    mShowScale += mShowScaleSpeed;
                    scale.x = mShowScale * mShowScale;
                    scale.y = scale.x;
                    controlShow.transform.localScale = scale;
                }

                if (main_role_pos_info.w > 0.00001f)
                {
                    float dis_y = target.position.y - main_role_pos_info.y;
                    float dis_x = target.position.x - main_role_pos_info.x;
                    float dis_z = target.position.z - main_role_pos_info.z;

                    // Inside the box on every axis, a hidden controlShow comes back at the origin
                    // with scale 0.1.
                    if (dis_y <= main_role_pos_info.w && dis_y >= -main_role_pos_info.w &&
                        dis_x <= main_role_pos_info.w && dis_x >= -main_role_pos_info.w &&
                        dis_z <= main_role_pos_info.w && dis_z >= -main_role_pos_info.w)
                    {
                        if (controlShow.transform.localPosition.z < -2000)
                        {
                            controlShow.transform.localPosition = Vector3.zero;
                            mShowScale = 0.1f;
                            scale.x = mShowScale;
                            scale.y = mShowScale;
                            controlShow.transform.localScale = scale;
                        }
                    }
                    else
                    {
                        if (controlShow.transform.localPosition.z > -2000)
                        {
                            // Hysteresis: a shown controlShow hides only past w + mOutSize on some
                            // axis. With w 10 and mOutSize 2, offset 11 keeps it shown and 13
                            // hides it; it returns only when every offset is within 10.
                            float out_size = main_role_pos_info.w + mOutSize;
                            if (dis_y > out_size || dis_y < -out_size ||
                                dis_x > out_size || dis_x < -out_size ||
                                dis_z > out_size || dis_z < -out_size)
                            {
                                pos.x = 0;
                                pos.y = 0;
                                pos.z = -2001;
                                controlShow.transform.localPosition = pos;
                                return;
                            }
                        }
                        else
                        {
                            // Hidden and outside the box: positioning is skipped entirely.
                            return;
                        }
                    }
                }
            }

            // MultiplyPoint divides by w, giving normalized device coordinates in which the
            // visible screen spans -1 to 1.
            pos = simple_mx.MultiplyPoint(target.position);

            // Off screen, updating continues only while the last applied point was within ±2, so
            // the element follows just past the edge once and then stays put.
            if (pos.y > 1.0f || pos.y < -1.0f || pos.x > 1.0f || pos.x < -1.0f)
            {
                if ((lastPos.x >= -2 && lastPos.x <= 2) && (lastPos.y >= -2 && lastPos.y <= 2))
                {
                }
                else
                {
                    return;
                }
            }

            // Depth outside -1..1 means the point is behind the camera or past a clip plane; the
            // element is parked at (-2,-2), outside the visible range.
            if (pos.z < -1 || pos.z > 1)
            {
                pos.x = -2;
                pos.y = -2;
            }

            pos.z = 0.0f;


            b = lastPos.x - pos.x;
            c = lastPos.y - pos.y;
            if (b < -0.000001 || b > 0.000001 || c < -0.000001 || c > 0.000001)
            {
                // lastPos keeps the unscaled value, so the ±2 check and the 1e-6 change threshold
                // work in NDC units.
                lastPos = pos;
                // The limiting axis keeps its standard size and the other stretches to the screen
                // aspect; NDC ±1 maps to half that extent. For example, a standard width of 1920
                // on a 1440x1080 screen gives a height of 1920/1440*1080 = 1440, so NDC (0.5, 0.5)
                // lands at (480, 360).
                if ((float) Screen.width / Screen.height < UIDefine.StandardAspectRatio)
                {
                    float mChanges = UIDefine.StandardResolution.x / Screen.width * Screen.height;
                    pos.x = pos.x * UIDefine.StandardResolution.x / 2;
                    pos.y = pos.y * mChanges / 2;
                }
                else
                {
                    float mChanges = UIDefine.StandardResolution.y / Screen.height * Screen.width;
                    pos.x = pos.x * mChanges / 2;
                    pos.y = pos.y * UIDefine.StandardResolution.y / 2;
                }

                mTrans.localPosition = pos;
            }
        }
        else
        {
            // The element moves only when the point shifted by more than 0.001 units (squared
            // 1e-6).
            pos = mx.MultiplyPoint(target.position);

            if ((lastPos - pos).sqrMagnitude > 0.000001f)
            {
                mTrans.position = pos;
                lastPos = pos;
            }
        }
    }

    public void SetControlShow(GameObject cs)
    {
        controlShow = cs;
    }
}
