/*
 * Drains the player's health while they are afraid and ends the game when it runs out. Seeing a
 * ghost or a start-fear event starts fear, which stops health regeneration and starts a repeating
 * damage coroutine. Unseeing the ghost or a stop-fear event stops that coroutine and resumes
 * regeneration. Health reaching zero calls Die, which switches to the game-over scene.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Fear : MonoBehaviour
{
    IEnumerator DamageEnumerator = null;

    public int Damage;
    public float TickTime;

    public bool InFear = false;

    [SerializeField]
    Health _Health;

    public FreeLookCam Cam;
    void Start()
    {
        InFear = false;

        // 이벤트 등록
        EventManager.Instance.AddListener<PlayerStartFearEvent>(StartFear);
        EventManager.Instance.AddListener<PlayerStopFearEvent>(StopFear);
        EventManager.Instance.AddListener<SeeGhostEvent>(SeeGhost);
        EventManager.Instance.AddListener<UnseeGhostEvent>(UnseeGhost);

        // 플레이어가 죽을 경우 호출되는 함수 등록;
        _Health.OnZero += Die;
    }
    void OnDestroy()
    {
        _Health.OnZero -= Die;
    }
    /// <summary>
    /// Die unsubscribes itself first, so it runs only once even if later damage ticks report zero
    /// again.
    /// </summary>
    void Die(GameObject Player)
    {
        // 플레이어의 체력이 0일 경우 출력
        _Health.OnZero -= Die;
        Cam.enabled = false;
        EventManager.Instance.TriggerEvent(new JumpScareEvent(JumpScare.Type.Closing));
        SceneManager.SwitchScene("GameOverScene");
    }

    // 패닉 시작 펑션
    public void StartFear()
    {
        _Health.StopRegeneration();
        // The null check keeps a second StartFear, such as a ghost seen during a start-fear event,
        // from starting a second damage loop.
        if(DamageEnumerator == null)
        {
            DamageEnumerator = DamagePerTime();
            StartCoroutine(DamageEnumerator);
        }
        InFear = true;
    }
    public void StartFear(PlayerStartFearEvent e)
    {
        StartFear();
    }

    // 패닉 종료 펑션
    public void StopFear()
    {
        if (DamageEnumerator != null)
            StopCoroutine(DamageEnumerator);
        DamageEnumerator = null;

        InFear = false;
        _Health.StartRegeneration();
    }
    public void StopFear(PlayerStopFearEvent e)
    {
        StopFear();
    }

    // 플레이어가 유령을 보았을 경우
    public void SeeGhost(SeeGhostEvent e)
    {
        StartFear();
    }

    // 플레이어가 유령을 등졌을 경우
    public void UnseeGhost(UnseeGhostEvent e)
    {
        StopFear();
    }

    // 특정 시간마다 플레이어의 체력 감소
    IEnumerator DamagePerTime()
    {
        // The first damage lands after one TickTime. With TickTime 2, Damage 5 and 100 health,
        // zero is reached after 20 ticks, which is 40 seconds.
        yield return new WaitForSeconds(TickTime);

        while (true)
        {
            _Health.Decrease(Damage);
            yield return new WaitForSeconds(TickTime);
        }
    }
}
