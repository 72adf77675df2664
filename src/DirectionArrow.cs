/*
 * Hands out waypoints one at a time from the children of this object's first child, in sibling
 * order, and hides each point once it has been passed. currentPointNumber is the shared cursor.
 * GetNextPoint() advances it by call count, while GetNextPoint(Transform) resets it from the point
 * that was actually hit. When the list runs out, nextDirection is switched on and the caller gets
 * Destination or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirectionArrow : MonoBehaviour
{
    public static DirectionArrow instance;
    public GameObject Destination;
    public GameObject nextDirection;
    List<Transform> directionPoints;
    int currentPointNumber = 0;
    private void Awake()
    {
        instance = GetComponent<DirectionArrow>();
        GetDirectionPoints();
    }
    int GetLevelNumber()
    {
        int level = 0;
        if (UIController.SelectedMissionMode == 1)
        {
            level = UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 2)
        {
            level = 10 + UIController.SelectedLevel;
        }
        else if (UIController.SelectedMissionMode == 3)
        {
            level = 20 + UIController.SelectedLevel;
        }
        return level - 1;
    }
    void GetDirectionPoints()
    {
        directionPoints = new List<Transform>();
        var child = transform.GetChild(0);
        for (int i = 0; i < child.childCount; i++)
        {
            directionPoints.Add(child.GetChild(i));
        }
        currentPointNumber = 0;
    }

    public GameObject GetNextPoint()
    {
        if (directionPoints.Count > currentPointNumber)
        {
            // The point returned by the previous call is hidden only when the next one is
            // requested; on the first call there is none to hide.
            if (currentPointNumber > 0)
            {
                if (directionPoints.Count > currentPointNumber)
                {
                    if (directionPoints[currentPointNumber - 1])
                    {
                        directionPoints[currentPointNumber - 1].gameObject.SetActive(false);
                    }
                }
            }

            return directionPoints[currentPointNumber++].gameObject;
        }
        else
        {
            if (nextDirection)
            {
                nextDirection.SetActive(true);
            }
           
            return null;
        }
    }

    public GameObject GetNextPoint(Transform collidedObject)
    {
        // A collider may sit on a child of a point. A point's grandparent is this object, so when
        // this check fails the hit is moved up to the point itself.
        if (!collidedObject.parent.parent.GetComponent<DirectionArrow>())
        {
            collidedObject = collidedObject.parent;
        }
        collidedObject.gameObject.SetActive(false);

        // Example: hitting point 2 of 5 sets the cursor to 3, returns point 3 and leaves the
        // cursor at 4. A transform that is not in the list gives IndexOf -1, so point 0 is
        // returned.
        currentPointNumber = directionPoints.IndexOf(collidedObject);
        currentPointNumber++;
        
        if (directionPoints.Count > currentPointNumber)
        {
            return directionPoints[currentPointNumber++].gameObject;
        }
        else
        {
            if (Destination)
            {
                if (nextDirection)
                {
                    nextDirection.SetActive(true);
                }
                return Destination;
            }
            else
            {
                if (nextDirection)
                {
                    nextDirection.SetActive(true);
                }
                return null;
            }
        }

    }

}
