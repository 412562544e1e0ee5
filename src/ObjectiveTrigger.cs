/*
 * A 2D trigger area that raises an ObjectiveEvent, built from PB enum names, whenever an object
 * tagged "Player" enters it. The first entry records the GameObject's name in ObjectManager; with
 * OnlyOnce the trigger is then destroyed, and Start also destroys it whenever that name is already
 * recorded.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
public class ObjectiveTrigger : WorldTrigger
{
    public PB.MISSIONS Mission;
    public PB.OBJECTIVES Objective;
    private string MissionId;
    private string ObjectiveId;
    private string PLAYER_TAG = "Player";
    public bool OnlyNotify;
    public bool OnlyOnce;
	
	// Use this for initialization
	void Start () {
        MissionId = System.Enum.GetName(typeof(PB.MISSIONS), this.Mission);
        ObjectiveId = System.Enum.GetName(typeof(PB.OBJECTIVES), this.Objective); 

        CheckArea();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D coll){
        if(string.Equals(coll.tag,PLAYER_TAG)){
			Debug.Log("TRIGGERED " + MissionId + " " + ObjectiveId);
            // Raised on every entry; only the recording and destruction are limited to the first.
            EventManager.Instance.TriggerEvent(new ObjectiveEvent(MissionId, ObjectiveId, this.OnlyNotify));
            AddToObjectManager();
        }
    }

    private void CheckArea()
    {
        // Keyed by GameObject name, so two OnlyOnce triggers with the same name share one record.
        if(ObjectManager.Instance.GetByName(this.gameObject.name) != null && OnlyOnce){
            DestroyThisObject();
        }
    }

    private void DestroyThisObject(){
		Destroy(this.gameObject);
    }

    private void AddToObjectManager()
    {
		ObjectModel om = ObjectManager.Instance.GetByName(this.gameObject.name);
        if (om == null)
        {
            ObjectManager.Instance.Add(new ObjectModel()
            {
                Name = this.gameObject.name
            });
            if (OnlyOnce)
            {
                DestroyThisObject();
            }

        }
    }
}
