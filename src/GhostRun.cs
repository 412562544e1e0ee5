/*
 * Moves a ghost from the start point of RunPositions[Param] toward its end point at Speed units
 * per second, stepping each axis on its own and clamping at the target, then marks it dead and
 * calls Die on arrival. Setup runs on enable and in Start: it resets Param to 0, places the ghost
 * at the start point, and mirrors it horizontally with a negative x scale when IsFlip is set.
 * UnSpawn kills it early when a repel event names its location.
 */
using UnityEngine;

public class GhostRun : Ghost {
    public GhostRunSpawnPlace _spawnPosition;
    public GhostRunPosition[] RunPositions;
    private Transform _Transform;
    private Vector3 _Position;
    public float Speed = 10f;
    public int Param;
    private AudioSource _audioSource;
    public AudioClip[] _audioClips;
    private void OnEnable(){
        SetActiveRunningGhost();
    }
    /// <summary>
    /// Needs RunPositions to have at least one entry, because an empty array throws on index 0.
    /// Running from OnEnable makes a re-enabled ghost restart from its start point.
    /// </summary>
    public void SetActiveRunningGhost(){
        Debug.Log("GHOST RUN");
        Initialize();
        _audioSource = GetComponent<AudioSource>();
        _Transform = transform;
        IsDead = false;
        Param = 0;
        _Transform.localPosition = RunPositions[Param].PositionAwal;
        if(RunPositions[Param].IsFlip){
            _Transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else{
            _Transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    // Use this for initialization
    void Start () {
        // Repeats the setup in SetActiveRunningGhost. On first activation OnEnable runs before
        // Start, so on that frame the setup runs twice.
        Initialize();
        _audioSource = GetComponent<AudioSource>();
        _Transform = transform;
        IsDead = false;
        Param = 0;
        _Transform.localPosition = RunPositions[Param].PositionAwal;
        if(RunPositions[Param].IsFlip){
            _Transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else{
            _Transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    /// <summary>
    /// When the object is selected in the editor, draws a small yellow sphere at the top-right
    /// corner of the main camera's view on the near clip plane. Needs an object tagged MainCamera
    /// that has a Camera.
    /// </summary>
    void OnDrawGizmosSelected(){
        var cam = GameObject.FindGameObjectWithTag("MainCamera");
        var lcam = cam.GetComponent<Camera>();
        var zDist = lcam.nearClipPlane;
        Vector3 topRight = lcam.ViewportToWorldPoint(new Vector3(1f, 1f, zDist));
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(topRight, 0.1f);
    }
    // Update is called once per frame
    void Update () {
        if(IsDead) return;
        _Position = _Transform.localPosition;
        // Each axis moves by the same delta, so diagonal movement is faster than Speed. For
        // example, Speed 10 at 0.02 s per frame moves up to 0.2 on x and also 0.2 on y in one
        // frame.
        float delta = Speed * Time.deltaTime;
        if(_Position.x < RunPositions[Param].PositionAkhir.x){
            // The step clamps to the target instead of overshooting, which is what lets the exact
            // equality check below succeed.
            if(_Position.x + delta <= RunPositions[Param].PositionAkhir.x){
                _Position.x += delta;
            }
            else{
                _Position.x = RunPositions[Param].PositionAkhir.x;
            }
        }
        else if(_Position.x > RunPositions[Param].PositionAkhir.x){
            if(_Position.x - delta >= RunPositions[Param].PositionAkhir.x){
                _Position.x -= delta;
            }
            else{
                _Position.x = RunPositions[Param].PositionAkhir.x;
            }
        }
        if(_Position.y < RunPositions[Param].PositionAkhir.y){
            if(_Position.y + delta <= RunPositions[Param].PositionAkhir.y){
                _Position.y += delta;
            }
            else{
                _Position.y = RunPositions[Param].PositionAkhir.y;
            }
        }
        else if(_Position.y > RunPositions[Param].PositionAkhir.y){
            if(_Position.y - delta >= RunPositions[Param].PositionAkhir.y){
                _Position.y -= delta;
            }
            else{
                _Position.y = RunPositions[Param].PositionAkhir.y;
            }
        }
        if(_Position.z < RunPositions[Param].PositionAkhir.z){
            if(_Position.z + delta <= RunPositions[Param].PositionAkhir.z){
                _Position.z += delta;
            }
            else{
                _Position.z = RunPositions[Param].PositionAkhir.z;
            }
        }
        else if(_Position.z > RunPositions[Param].PositionAkhir.z){
            if(_Position.z - delta >= RunPositions[Param].PositionAkhir.z){
                _Position.z -= delta;
            }
            else{
                _Position.z = RunPositions[Param].PositionAkhir.z;
            }
        }
        // The clamps set each component exactly to the target, so arrival is detected on the frame
        // the last axis reaches it.
        if(_Position == RunPositions[Param].PositionAkhir){
            // Setting IsDead first makes Update return early on every later frame.
            IsDead = true;
            Die();
            Debug.Log("DIEEEE");
        }
        // The position is written back even on the arrival frame, so the ghost ends exactly at
        // PositionAkhir.
        _Transform.localPosition = _Position; 
    }
    /// <summary>
    /// Kills the ghost early only when the event's Location equals this ghost's _GhostLocation.
    /// Unlike arrival, it does not set IsDead.
    /// </summary>
    public void UnSpawn(GhostRepelEvent _event){
        if(_event.Location == _GhostLocation){
            Die();
        }
    }
}
