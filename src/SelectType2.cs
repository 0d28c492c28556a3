using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pager of cards, each cloned from the template under this object.
/// </summary>
public class SelectType2 : MonoBehaviour
{
    public GameObject template;
    public List<GameObject> list = new List<GameObject>();
    public int nowPage;
    public int maxPage;

    public List<GameObject> MakeList(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject card = (GameObject)Instantiate(template);
            card.transform.parent = transform;
            list.Add(card);
        }
        maxPage = count;
        return list;
    }

    public GameObject GetNowPage()
    {
        return list[nowPage];
    }
}
