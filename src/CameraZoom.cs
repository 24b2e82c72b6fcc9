/*
 * Turns touch gestures into camera settings: a two-finger pinch changes distance and tilt angle
 * within the configured ranges, and a one-finger drag turns the lens rotation. Each frame, Update
 * reads up to two touches and ignores input that started over the UI. It then calls UpdateZoom or
 * UpdateRotation, which write the shared GameConfig values, call the Lua function
 * UpdateCameraConfig and store the values in PlayerPrefs. InitZoom loads the stored values at
 * start, and the static Enable and CameraResetDefault reach the single instance.
 */
using UnityEngine;
using Core;
using Debugger = LuaInterface.Debugger;



public class CameraZoom : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys for the saved tilt, distance and lens rotation; they go straight to
    /// PlayerPrefs, so they carry no GamePrefs prefix.
    /// </summary>
    public const string CAMERQ_ZOOM_ANGLE = "CAMERQ_ZOOM_ANGLE";
    public const string CAMERQ_ZOOM_DISTANCE = "CAMERQ_ZOOM_DISTANCE";
    public const string CAMERQ_ZOOM_ANGLE_Y = "CAMERQ_ZOOM_ANGLE_Y";

    // Static singleton property
    private static CameraZoom _instance;

    public float distanceRate = 0.13f;
    public float rotationRate = 0.2f;

    public int maxDistance = 14;
    public int minDistance = 8;

    /// <summary>
    /// Clamp range for the tilt angle; its span divided by the distance span makes angle and
    /// distance change together in UpdateZoom.
    /// </summary>
    public int maxAngle = 38;
    public int minAngle = 32;

    public GameConfig gameConfig;

    /// <summary>
    /// Lens rotation read from GameConfig in InitZoom before a saved value replaces it, so
    /// ResetDefault returns to the configured value rather than the saved one.
    /// </summary>
    [HideInInspector]
    public float ameraLensRotationDefault = 0;

    [HideInInspector]
    public float cameraAngleDefault = 0;

    [HideInInspector]
    public float cameraDistanceDefault = 0;

    private bool cleared = false;
    /// <summary>
    /// Becomes true on the first frame a touch is over the UI and stays true until all fingers
    /// lift, which blocks pinch zoom for the rest of that gesture.
    /// </summary>
    private bool _overUI = false;

    private Vector3 point1;
    private Vector3 point2;

    private Vector3 _zoomPos;

    /// <summary>
    /// Finger spread on the previous pinch frame; zero means there is no baseline, so the next
    /// pinch frame only records one.
    /// </summary>
    private float _lastMag = 0;
    /// <summary>
    /// Anchor of the current drag; float.MinValue marks that no anchor is set, so the next touch
    /// position becomes the anchor.
    /// </summary>
    private float _rotationPosX;
    private float _rotationPosY;

    /// <summary>
    /// Tells which touch drives the drag while one finger rests on the UI, so a change of finger
    /// re-anchors instead of jumping.
    /// </summary>
    private bool _rotateTouch1;
    private bool _rotateTouch2;

    public static void Enable(bool val)
    {
        if(_instance)
        {
            _instance.enabled = val;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // A second CameraZoom throws here instead of replacing the first one.
        if (_instance != null)
        {
            throw new UnityException();
        }
        _instance = this;
        Input.multiTouchEnabled = true;
    }

    void Start()
    {
        InitZoom();
    }

    void InitZoom()
    {
        if (!gameConfig)
        {
            gameConfig = GameConfig.instance;
        }

        ameraLensRotationDefault = gameConfig.cameraLensRotation;
        // With the default ranges the midpoints are 32 + 6 × 0.5 = 35 degrees and 8 + 6 × 0.5 = 11
        // units.
        cameraAngleDefault = minAngle + (maxAngle - minAngle) * 0.5f;
        cameraDistanceDefault = minDistance + (maxDistance - minDistance) * 0.5f;

        if (PlayerPrefs.HasKey(CAMERQ_ZOOM_ANGLE))
        {
            gameConfig.cameraAngle = PlayerPrefs.GetFloat(CAMERQ_ZOOM_ANGLE);
        }

        if (PlayerPrefs.HasKey(CAMERQ_ZOOM_DISTANCE))
        {
            gameConfig.cameraDistance = PlayerPrefs.GetFloat(CAMERQ_ZOOM_DISTANCE);
        }

        if (PlayerPrefs.HasKey(CAMERQ_ZOOM_ANGLE_Y))
        {
            gameConfig.cameraLensRotation = PlayerPrefs.GetFloat(CAMERQ_ZOOM_ANGLE_Y);
        }

        Clear();
    }

    /// <summary>
    /// Clear this instance.
    /// </summary>
    void Clear()
    {
        _lastMag = 0;

        _zoomPos.Set(0, 0, 0);
        _rotationPosX = float.MinValue;

        _rotateTouch1 = false;
        _rotateTouch2 = false;
        _overUI = false;
        cleared = true;
    }

    // Update is called once per frame
    void Update()
    {
        bool isTouch = Input.touchCount > 0;
        if (!isTouch)
        {
            if (!cleared)
            {
                Clear();
            }
            return;
        }

        cleared = false;

        bool isMultTouch = false;

        point1 = Input.GetTouch(0).position;

        isMultTouch = Input.touchCount > 1;
        if (isMultTouch)
        {
            point2 = Input.GetTouch(1).position;
        }
        bool isPoint1OverUI = UICamera.Raycast(point1);
        bool isPoint2OverUI = false;

        if (isMultTouch)
        {
            isPoint2OverUI = UICamera.Raycast(point2);
        }

        if (!_overUI)
        {
            _overUI = isPoint1OverUI || isPoint2OverUI;
        }

        if (isMultTouch && !_overUI)
        {
            float mag = (point1 - point2).magnitude;

            // The first pinch frame only stores the spread; later frames zoom by the change from
            // it, and an unchanged spread does nothing.
            if (mag != 0)
            {
                if (_lastMag == 0)
                {
                    _lastMag = mag;
                }
                else if (mag != _lastMag)
                {
                    UpdateZoom(mag);
                }
            }

            // Dropping the drag anchor lets a finger that stays after the pinch start a new drag
            // from where it is, without a jump.
            _rotationPosX = float.MinValue;

            _rotateTouch1 = false;
            _rotateTouch2 = false;

            return;
        }

        float newX = 0;
        float newY = 0;
        if (isMultTouch == false)
        {
            if (_overUI)
            {
                _rotationPosX = float.MinValue;

                _rotateTouch1 = false;
                _rotateTouch2 = false;

                return;
            }

            newX = point1.x;
            newY = point1.y;
            if (_rotationPosX == float.MinValue)
            {
                _rotationPosX = newX;
                _rotationPosY = newY;

                _rotateTouch1 = false;
                _rotateTouch2 = false;
            }
        }
        else
        {
            // If both fingers are on the UI, nothing rotates; otherwise the first touch drives
            // rotation unless it is over the UI, in which case the second one does.
            if (isPoint1OverUI && isPoint2OverUI)
            {
                _rotationPosX = float.MinValue;

                _rotateTouch1 = false;
                _rotateTouch2 = false;

                return;
            }

            if (!isPoint1OverUI)
            {
                newX = point1.x;
                newY = point1.y;

                if (!_rotateTouch1 || _rotationPosX == float.MinValue)
                {
                    _rotationPosX = newX;
                    _rotationPosY = newY;

                    _rotateTouch1 = true;
                    _rotateTouch2 = false;
                }
            }
            else
            {
                newX = point2.x;
                newY = point2.y;

                if (!_rotateTouch2 || _rotationPosX == float.MinValue)
                {
                    _rotationPosX = newX;
                    _rotationPosY = newY;

                    _rotateTouch1 = false;
                    _rotateTouch2 = true;
                }
            }
        }

        if (_rotationPosX != newX || _rotationPosY != newY)
        {
            UpdateRotation(newX, newY);
        }

        _lastMag = 0;
        _zoomPos.Set(0, 0, 0);
    }

    void UpdateZoom(float mag)
    {
        if (!gameConfig)
        {
            gameConfig = GameConfig.instance;
        }

        // Angle change per pixel of spread; with the defaults it is 0.13 × (6 / 6) = 0.13.
        float angleRate = distanceRate * ((maxAngle - minAngle) * 1f / (maxDistance - minDistance));

        float delta = mag - _lastMag;

        float distance, angle;

        // A positive delta (fingers spreading) lowers distance and angle, clamped at the minimums;
        // a pinch inward raises them, clamped at the maximums. Example: from distance 11 and angle
        // 35, a delta of +10 pixels gives 11 − 1.3 = 9.7 and 35 − 1.3 = 33.7.
        if (delta > 0)
        {
            distance = gameConfig.cameraDistance - delta * distanceRate;
            if (distance < minDistance)
            {
                distance = minDistance;
            }

            angle = gameConfig.cameraAngle - delta * angleRate;
            if (angle < minAngle)
            {
                angle = minAngle;
            }
        }
        else
        {
            distance = gameConfig.cameraDistance - delta * distanceRate;
            if (distance > maxDistance)
            {
                distance = maxDistance;
            }

            angle = gameConfig.cameraAngle - delta * angleRate;
            if (angle > maxAngle)
            {
                angle = maxAngle;
            }
        }

        gameConfig.cameraDistance = distance;
        gameConfig.cameraAngle = angle;

        _lastMag = mag;

        LuaClientMTJ.CallLuaFunction("UpdateCameraConfig");

        PlayerPrefs.SetFloat(CAMERQ_ZOOM_ANGLE, gameConfig.cameraAngle);
        PlayerPrefs.SetFloat(CAMERQ_ZOOM_DISTANCE, gameConfig.cameraDistance);
    }

    void UpdateRotation(float newX, float newY)
    {
        float deltaX = newX - _rotationPosX;
        float deltaY = newY - _rotationPosY;

        float delta = 0f;
        // Reduces the drag to one value: when both axes move the same way they add; otherwise the
        // larger axis wins and the other is subtracted from it. Example: deltaX 10, deltaY −4
        // gives 10 − (−4) = 14, and 14 × 0.2 = 2.8 is added to the lens rotation.
        if (deltaX * deltaY > 0)
        {
            delta = deltaX + deltaY;
        }
        else
        {
            if (Mathf.Abs(deltaX) > Mathf.Abs(deltaY))
            {
                delta = (deltaX > 0) ? deltaX + (-deltaY) : deltaX - deltaY;
            }
            else
            {
                delta = (deltaY > 0) ? deltaY + (-deltaX) : deltaY - deltaX;
            }
        }

        gameConfig.cameraLensRotation += delta * rotationRate;

        _rotationPosX = newX;
        _rotationPosY = newY;

        LuaClientMTJ.CallLuaFunction("UpdateCameraConfig");

        PlayerPrefs.SetFloat(CAMERQ_ZOOM_ANGLE_Y, gameConfig.cameraLensRotation);
    }

    /// <summary>
    /// Restores the range midpoints and the lens rotation captured in InitZoom, then saves them;
    /// unlike the gesture paths, it does not call UpdateCameraConfig.
    /// </summary>
    void ResetDefault()
    {
        gameConfig.cameraLensRotation = ameraLensRotationDefault;
        gameConfig.cameraAngle = cameraAngleDefault;
        gameConfig.cameraDistance = cameraDistanceDefault;

        PlayerPrefs.SetFloat(CAMERQ_ZOOM_ANGLE, gameConfig.cameraAngle);
        PlayerPrefs.SetFloat(CAMERQ_ZOOM_DISTANCE, gameConfig.cameraDistance);
        PlayerPrefs.SetFloat(CAMERQ_ZOOM_ANGLE_Y, gameConfig.cameraLensRotation);
    }

    public static void CameraResetDefault()
    {
        _instance.ResetDefault();
    }

}
