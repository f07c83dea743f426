/*
 * Runs a pattern lock over posiList, where index 0 is a centre point and the rest form a ring.
 * Dragging over points appends their indices to inputPassword, but only along allowed moves. From
 * the centre any ring point is allowed; from a ring point, the centre or its two ring neighbours.
 * Each new segment raises OnAddInputPassword. On release the input is compared with password and
 * OnEndInputPassword reports Success or Error; an error also clears the input. Main_C31_1 listens
 * to both events.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineGame_31_1 : CheckUpDynamicData
{
    public List<Posi_31_1> posiList;
    public List<int> password;
    public List<int> inputPassword;
    public List<int> moveToPosiList;
    public int dragIndex;
    public event System.Action<Posi_31_1, Posi_31_1> OnAddInputPassword;
    public event System.Action<List<Posi_31_1>, EndInputPasswordType> OnEndInputPassword;

    private void Start()
    {
        var index = 0;
        foreach (var item in posiList)
        {
            // Indices come from list order and overwrite any set in the inspector; the move rules
            // rely on 0 being the centre.
            item.index = index;
            item.OnDragStartHandler += Item_OnDragStartHandler;
            item.OnDragHandler += Item_OnDragHandler;
            item.OnDragEndHandler += Item_OnDragEndHandler;
            index++;
        }
    }

    private void OnDestroy()
    {
        foreach (var item in posiList)
        {
            item.OnDragStartHandler -= Item_OnDragStartHandler;
            item.OnDragHandler -= Item_OnDragHandler;
            item.OnDragEndHandler -= Item_OnDragEndHandler;
        }
    }

    private void Item_OnDragStartHandler(int index)
    {
        // A point already in the input is refused, and the allowed moves then stay as they were.
        if (!InputPosi(index))
        {
            return;
        }

        dragIndex = index;
        moveToPosiList.Clear();
        // Ring moves wrap round; with 7 points (centre 0, ring 1 to 6), point 1 allows {0, 6, 2}
        // and point 6 allows {0, 5, 1}.
        if (dragIndex != 0)
        {
            var lastIndex = 0;
            var prevPeek = dragIndex - 1;
            var nextPeek = dragIndex + 1;
            prevPeek = dragIndex == 1 ? posiList.Count - 1 : prevPeek;
            nextPeek = dragIndex == posiList.Count - 1 ? 1 : nextPeek;
            moveToPosiList.AddRange(new List<int>() { lastIndex, prevPeek, nextPeek });
        }
        else
        {
            for (int i = 1; i < posiList.Count; i++)
            {
                moveToPosiList.Add(i);
            }
        }

        GameController.PlayEffectAudio("001");
    }

    private void Item_OnDragHandler(Vector2 posi)
    {
        // A zero-direction raycast only tests the collider under the point.
        var hit2D = Physics2D.Raycast(posi, Vector2.zero);
        var go = hit2D ? hit2D.collider.gameObject : null;
        if (!go)
        {
            return;
        }

        var posiItem = go.GetComponent<Posi_31_1>();
        if (!posiItem)
        {
            return;
        }

        // Points outside the allowed moves are ignored, so the pattern cannot jump across the
        // ring.
        if (moveToPosiList.FindIndex(i => i == posiItem.index) == -1)
        {
            return;
        }

        // Reaching an allowed point makes it the new drag origin, which adds it to the input and
        // recomputes the allowed moves.
        Item_OnDragStartHandler(posiItem.index);

        UpdatePosi();
    }

    private void Item_OnDragEndHandler()
    {
        CheckUnlock();
    }

    /// <summary>
    /// 检查是否解锁
    /// </summary>
    private void CheckUnlock()
    {
        // Walks to the length of the longer list, so a length mismatch shows up as an index past
        // the shorter one. For example, password [0,1,2] and input [0,1] fail at i = 2; two empty
        // lists count as success.
        for (int i = 0; i < inputPassword.Count || i < password.Count; i++)
        {
            if (i >= inputPassword.Count || i >= password.Count)
            {
                ResetPassword();
                return;
            }

            var sample = password[i];
            if (inputPassword[i] != sample)
            {
                ResetPassword();
                return;
            }
        }

        OnEndInputPassword?.Invoke(GetPosi(inputPassword), EndInputPasswordType.Success);
    }

    private void ResetPassword()
    {
        GameController.PlayEffectAudio("100");
        OnEndInputPassword?.Invoke(GetPosi(inputPassword), EndInputPasswordType.Error);
        // The new empty list then makes UpdatePosi hide every point's marker.
        inputPassword = new List<int>();
        UpdatePosi();
    }

    /// <summary>
    /// Returns the points whose index appears in the input, in posiList order rather than input
    /// order.
    /// </summary>
    private List<Posi_31_1> GetPosi(List<int> inputPassword)
    {
        return posiList.FindAll(item =>
        {
            foreach (var input in inputPassword)
            {
                if (input == item.index)
                {
                    return true;
                }
            }
            return false;
        });
    }

    /// <summary>
    /// Returns false for a repeat; otherwise appends the index and, from the second point on,
    /// raises OnAddInputPassword with the previous and new point.
    /// </summary>
    public bool InputPosi(int index)
    {
        foreach (var input in inputPassword)
        {
            if (index == input)
            {
                return false;
            }
        }

        inputPassword.Add(index);

        if (inputPassword.Count > 1)
        {
            var a = inputPassword[inputPassword.Count - 2];
            var b = inputPassword[inputPassword.Count - 1];
            // Indices are used directly into posiList here, so they must be valid list positions.
            OnAddInputPassword?.Invoke(posiList[a], posiList[b]);
        }

        UpdatePosi();
        return true;
    }

    /// <summary>
    /// Rebuilds the markers from scratch by closing every point and then opening each input point;
    /// Open acts only on real changes, so unchanged points do nothing.
    /// </summary>
    private void UpdatePosi()
    {
        foreach (var item in posiList)
        {
            item.Open = false;
        }

        for (int i = 0; i < inputPassword.Count; i++)
        {
            var index = inputPassword[i];
            index = GameUtils.LoopIndex(index, posiList.Count);
            posiList[index].Open = true;
        }
    }
}
