/*
 * Keeps a clamped health value with optional timed regeneration and notifies listeners as the
 * value changes. Decrease and Increase adjust the value, raise panic-effect events when it
 * switches between falling and rising, and start or stop the single regeneration coroutine.
 * Reaching zero raises OnZero, and reaching the maximum stops regeneration.
 */
using System.Collections;
using UnityEngine;

public class Health : MonoBehaviour
{
  

    public string Name;

    [SerializeField]
    private float _MaximumValue;
    [SerializeField]
    private float _CurrentValue;

    public bool RegenerateAutomatically;
    public float RegenerationRate;
    public float TickTime = 1.0f;
    bool _Panic = false;

    IEnumerator RegenerationEnumerator = null;

    public delegate void _OnReduced(float percent);

    public event _OnReduced OnReduced;

    public delegate void _OnZero(GameObject go);

    public event _OnZero OnZero;

    public float Value { get { return _CurrentValue; } }
    public float MaxValue { get { return _MaximumValue; } }

    void Start()
    {

        // Refills current health to the serialized maximum, so any serialized current value is
        // replaced at start.
        ChangeMaximumValue(_MaximumValue);
    }

    public void ChangeMaximumValue(float max)
    {
        _MaximumValue = max;
        _CurrentValue = _MaximumValue;
    }

    IEnumerator Regenerate()
    {
        yield return new WaitForSeconds(TickTime);

        while (true)
        {
            if (_CurrentValue < _MaximumValue)
            {
                Increase(RegenerationRate);
            }
                

            yield return new WaitForSeconds(TickTime);
        }
    }
    public void Decrease(float dec)
    {
        _CurrentValue -= dec;

        // _Panic makes StartPanicEffectEvent fire only on the first decrease after an increase,
        // not on every damage tick.
        if(!_Panic)
        {
            _Panic = true;

            EventManager.Instance.TriggerEvent(new StartPanicEffectEvent());
        }

        if (_CurrentValue <= 0)
        {
            _CurrentValue = 0;

            if (OnZero != null)
                OnZero(gameObject);

            StopRegeneration();
        }

        else
        {
            if (OnReduced != null)
                OnReduced(dec / _MaximumValue);

            // When automatic regeneration is on, regeneration restarts after each non-fatal hit,
            // even if a caller stopped it just before.
            if (RegenerateAutomatically)
                StartRegeneration();
        }


    }

    public void Increase(float inc)
    {
        _CurrentValue += inc;

        if (_Panic)
        {
            _Panic = false;

            EventManager.Instance.TriggerEvent(new StopPanicEffectEvent());
        }

        if (_CurrentValue >= _MaximumValue)
        {
            _CurrentValue = _MaximumValue;

            StopRegeneration();
        }
    }

    public void StartRegeneration()
    {
        if (RegenerationEnumerator == null && RegenerationRate > 0)
        {
            RegenerationEnumerator = Regenerate();
            StartCoroutine(RegenerationEnumerator);
        }
    }

    public void StopRegeneration()
    {
        if (RegenerationEnumerator != null)
        {
            StopCoroutine(RegenerationEnumerator);
            RegenerationEnumerator = null;
        }
    }
}
