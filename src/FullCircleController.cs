/*
 * Runs a circular-trace quick event in which the player drags the start piece through an ordered
 * list of checkpoints. Check holds the index of the last checkpoint reached and starts at -1. Each
 * trigger the dragged piece enters is passed to UpdateNextPoint, which moves Check forward or back
 * by one, fails on a jump too far ahead, and succeeds once the last checkpoint is reached. Fail
 * and Restart put the piece back at a fixed start position.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FullCircleController : QuickEventController
{
    public List<GameObject> CheckPoints;
    public int Check = -1;
    // Use this for initialization
    void Start()
    {
        StartPosition = new Vector3(0f, 1.437356f, 0f);

        StartGameObject.transform.localPosition = StartPosition;

        QuickEventCamera = GameObject.FindGameObjectWithTag("QuickEventCamera").GetComponent<Camera>();
    }

    public void IncreaseCheckPoint()
    {
        Check++;
    }

    public void DecreaseCheckPoint()
    {
        Check--;
    }

    public void UpdateNextPoint(GameObject g)
    {
        for(int i=0; i < CheckPoints.Count; i++)
        {
            if (g == CheckPoints[i])
            {
                // A jump of more than two places fails. With Check at 1, index 3 is tolerated but
                // leaves Check unchanged, while index 4 fails.
                if (i > Check + 2)
                {
                    Fail();
                    break;
                }


                if (i == Check + 1)
                {
                    Check++;
                }
                else if (i == Check - 1)
                {
                    Check--;
                }

            

                // With five checkpoints, reaching index 3 reveals the last checkpoint. Entering
                // index 4 then makes Check 4, which succeeds.
                if (Check == CheckPoints.Count - 2)
                {
                    CheckPoints[CheckPoints.Count - 1].SetActive(true);
                }

                if (Check == CheckPoints.Count - 1)
                {
                    Success();
                }



                break;
            }
        }

      
    }

    public override void Success()
    {
        Destroy(StartGameObject.GetComponent<FullCircleDraggedObject>());
        Destroy(_Decorator.gameObject);
        StartGameObject.transform.DOScale(new Vector3(1, 1, 1), .5f);
        StartGameObject.GetComponent<SpriteRenderer>().DOColor(Color.clear, .5f).OnComplete(() => { base.Success(); });
    }

    /// <summary>
    /// This method hides the base Fail, so only callers typed as FullCircleController, such as
    /// FullCircleDraggedObject, reach this version. It resets progress to 0 and hides the last
    /// checkpoint again before running the same shake-and-restart sequence.
    /// </summary>
    public new void Fail()
    {
        FullCircleDraggedObject tempDragObject = StartGameObject.GetComponent<FullCircleDraggedObject>();
        if (tempDragObject.MousePressed)
        {
            Check = 0;
            CheckPoints[CheckPoints.Count - 1].SetActive(false);

            tempDragObject.MousePressed = false;
            tempDragObject.CanDragged = false;
            tempDragObject.Renderer.DOColor(new Color(1, 0, 0), .3f).OnComplete(() => { tempDragObject.Renderer.DOColor(new Color(1, 1, 1), .3f); });

            tempDragObject.transform.DOShakePosition(1f, .5f, 50, 90f, false).OnComplete(Restart);
        }

        
    }

    void Restart()
    {
        StartGameObject.transform.localPosition = StartPosition;
        StartGameObject.GetComponent<FullCircleDraggedObject>().CanDragged = true;
    }
}
