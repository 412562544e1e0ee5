using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    /// <summary>
    /// This game's free-look rig: the mouse turns the rig's yaw within XMin..XMax degrees and the
    /// pivot's tilt within -m_TiltMin..m_TiltMax. Pushing on past a yaw limit raises TurnEvent each
    /// frame and, after DragTime seconds, MovePositionEvent toward that side.
    /// </summary>
    public class FreeLookCam : MonoBehaviour
    {
        [SerializeField] float m_TurnSpeed = 1.5f;
        public float m_TiltMax = 75f;
        public float m_TiltMin = 45f;
        public bool m_LockCursor = false;

        public float XMin, XMax;
        public float DragTime;
        public float CurrentDragTime;

        [HideInInspector] public float m_TiltAngle;
        [HideInInspector] public Vector3 m_PivotEulers;

        float m_LookAngle;
        Transform m_Pivot;

        void Awake()
        {
            // The pivot is the camera's parent, the rig's first child.
            m_Pivot = GetComponentInChildren<Camera>().transform.parent;
            m_PivotEulers = m_Pivot.localEulerAngles;
        }

        /// <summary>
        /// Carries on from the rotation the rig has now, e.g. after a seat move turned it.
        /// </summary>
        void OnEnable()
        {
            m_LookAngle = transform.localEulerAngles.y;
            m_TiltAngle = Mathf.DeltaAngle(0f, m_Pivot.localEulerAngles.x);
        }

        void Update()
        {
            if (m_LockCursor)
                Cursor.lockState = CursorLockMode.Locked;

            float x = Input.GetAxis("Mouse X") * m_TurnSpeed;
            float y = Input.GetAxis("Mouse Y") * m_TurnSpeed;

            // Yaw is kept as the angle nearest the middle of the limits, so limits may be signed
            // (-45..45) or past 180 (135..225).
            float middle = (XMin + XMax) / 2f;
            float look = middle + Mathf.DeltaAngle(middle, m_LookAngle) + x;
            int push = look > XMax && x > 0f ? 1 : look < XMin && x < 0f ? -1 : 0;
            m_LookAngle = Mathf.Clamp(look, XMin, XMax);

            m_TiltAngle = Mathf.Clamp(m_TiltAngle - y, -m_TiltMin, m_TiltMax);

            transform.localRotation = Quaternion.Euler(0f, m_LookAngle, 0f);
            m_Pivot.localRotation = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

            if (push != 0)
            {
                CurrentDragTime += Time.deltaTime;
                EventManager.Instance.TriggerEvent(new TurnEvent(push));
                if (CurrentDragTime >= DragTime)
                {
                    CurrentDragTime = 0f;
                    EventManager.Instance.TriggerEvent(new MovePositionEvent(push));
                }
            }
            else if (CurrentDragTime > 0f)
            {
                CurrentDragTime = 0f;
                EventManager.Instance.TriggerEvent(new TurnEvent(0));
            }
        }
    }
}
