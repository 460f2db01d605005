/*
 * At start, places three copies of a prefab in a row under this object and logs click callbacks by
 * object name and index.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private LoopScrollView_ZX  m_scrollView;
    public GameObject gamBallItem;
    public Vector3 initVactor;
    private Transform m_cachedTransform;
    public UIScrollView scrollView;
    private Vector3 nextSpanPosition;

    void Start()
    {
        nextSpanPosition = initVactor;
        m_cachedTransform = transform;
        scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
        UITable tableGrid = GetComponent<UITable>();
        tableGrid.repositionNow = true;
        for (int i = 0; i < 3; i++)
        {
            GameObject ballItem = GameObject.Instantiate(gamBallItem, transform);
            ballItem.transform.position = nextSpanPosition;
            // Each copy sits 2 units right of the last, and z drops to 0, so initVactor (1,3,5)
            // gives copies at (1,3,5), (3,3,0) and (5,3,0).
            nextSpanPosition = new Vector3(nextSpanPosition.x + 2, nextSpanPosition.y  , 0);
            ballItem.layer = 8;
        }

    }

    void OnClickTest(GameObject go,int i)
    {
        Debug.Log(go.name+","+i);
    }

}
