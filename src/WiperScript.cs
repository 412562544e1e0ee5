using UnityEngine;

/// <summary>
/// While playing, sweeps the wiper around its local z from its rest angle to rest + Angle and back,
/// each way in SweepDuration seconds; Stop puts it back at rest.
/// </summary>
public class WiperScript : MonoBehaviour
{
    public float Angle = 90f;
    public float SweepDuration = 0.75f;
    private Vector3 _RestRotation;
    private float _Sweep;
    private float _Direction;
    private bool _Playing;

    void Awake()
    {
        _RestRotation = transform.localEulerAngles;
    }

    void Update()
    {
        if (!_Playing)
            return;

        _Sweep += _Direction * Time.deltaTime / SweepDuration;
        if (_Sweep >= 1f)
        {
            _Sweep = 1f;
            _Direction = -1f;
        }
        else if (_Sweep <= 0f)
        {
            _Sweep = 0f;
            _Direction = 1f;
        }
        transform.localEulerAngles = new Vector3(_RestRotation.x, _RestRotation.y, _RestRotation.z + Angle * _Sweep);
    }

    public void Play()
    {
        _Playing = true;
        _Direction = 1f;
    }

    public void Stop()
    {
        _Playing = false;
        _Sweep = 0f;
        transform.localEulerAngles = _RestRotation;
    }
}
