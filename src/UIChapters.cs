/*
 * Stacks chapter pages 1400 units apart and slides the list toward the offset myY, which MoveUp
 * and MoveDown change in steps of 1400.
 */
using UnityEngine;

public class UIChapters : MonoBehaviour
{
    public RectTransform[] chapters;
    public RectTransform chapterList;
    float myY;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0;i<chapters.Length; i++)
        {
            chapters[i].localPosition = new Vector3(0, -i * 1400, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Moving 20% of the remaining distance each frame gives an easing slide.
        chapterList.localPosition = Vector3.Lerp(chapterList.localPosition,new Vector3(0,myY,0), 0.2f);
    }

    public void MoveUp()
    {
        if(myY >= 1400)
        {
            myY -= 1400;
        }
    }

    public void MoveDown()
    {
        if (myY <= 1400*(chapters.Length-2))
        {
            myY += 1400;
        }
    }
}
