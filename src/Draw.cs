/*
 * Collects mouse-drawn strokes as screen-pixel point lists, shows each of the first four strokes
 * on its own LineRenderer, and passes the finished strokes to a Hiramon recognizer. While the left
 * button is held, Update appends the cursor position to pointList and mirrors it into the renderer
 * chosen by currentstroke. Releasing the button calls CaptureStrokeEnd, which stores a copy of the
 * stroke in strokeList and moves on to the next renderer. RecognizeLearnStrokes sends strokeList
 * to the recognizer, then resetDraw clears points, strokes and renderers so the next character
 * starts at stroke 0. Start must run first, because it creates the lists and looks up the
 * renderers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Draw : MonoBehaviour
{

    public Transform PaintPrefab;

    /// <summary>
    /// Finished strokes in drawing order, each a copy of pointList taken on mouse release; this is
    /// exactly what the recognizer receives.
    /// </summary>
    private List<List<Vector2>> strokeList;
    /// <summary>
    /// Raw screen-pixel points of the stroke currently being drawn; emptied after each stroke ends
    /// and on reset.
    /// </summary>
    private List<Vector2> pointList;
    private Transform paintSplatter;

    private LineRenderer drawLine_1;
    private LineRenderer drawLine_2;
    private LineRenderer drawLine_3;
    private LineRenderer drawLine_4;
    private LineRenderer coordinates;
    /// <summary>
    /// Index of the stroke being drawn: 0 to 3 select drawLine_1 to drawLine_4, and higher values
    /// still collect points but draw nothing.
    /// </summary>
    private int currentstroke;

    private Hiramon.IHiraganaRecognizer recognizer;

    private bool mDrawDebug;
    private Vector3 mHitPoint;

    // Use this for initialization
    void Start()
    {
        strokeList = new List<List<Vector2>>();
        pointList = new List<Vector2>();
        InitLineRenderers();

        this.recognizer = new Hiramon.Recognizer(this);
        UnityEngine.Debug.Log("Draw started");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
        if (Input.GetMouseButtonUp(0))
        {
            CaptureStrokeEnd();
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 point = Input.mousePosition;
            point.z = 1;
            if (this.pointList.Count == 0) this.pointList.Add(new Vector2(point.x, point.y));
            // The first point is added unconditionally just above, and this check then skips it
            // because it equals the last entry. So after that, a point is appended only when the
            // cursor has moved in x or y.
            if (this.pointList.Count != 0 && (!CompareVector3Points(this.pointList[this.pointList.Count - 1], point)))
            {
                this.pointList.Add(new Vector2(point.x, point.y));
            }
            // The vertex count follows pointList, so each frame the newest vertex is placed at the
            // latest point converted by PointToPosition.
            if (currentstroke == 0)
            {
                drawLine_1.SetVertexCount(this.pointList.Count);
                drawLine_1.SetPosition(this.pointList.Count - 1, this.PointToPosition(this.pointList[this.pointList.Count - 1]));
            }
            if (currentstroke == 1)
            {
                drawLine_2.SetVertexCount(this.pointList.Count);
                drawLine_2.SetPosition(this.pointList.Count - 1, this.PointToPosition(this.pointList[this.pointList.Count - 1]));
            }
            if (currentstroke == 2)
            {
                drawLine_3.SetVertexCount(this.pointList.Count);
                drawLine_3.SetPosition(this.pointList.Count - 1, this.PointToPosition(this.pointList[this.pointList.Count - 1]));
            }
            if (currentstroke == 3)
            {
                drawLine_4.SetVertexCount(this.pointList.Count);
                drawLine_4.SetPosition(this.pointList.Count - 1, this.PointToPosition(this.pointList[this.pointList.Count - 1]));
            }
        }
    }

    void OnDestroy()
    {
        // Guards against destruction before Start has created the list.
        if(this.pointList != null)
        {
            this.pointList.Clear();
            this.pointList.TrimExcess();
        }
    }
    /// <summary>
    /// Called on mouse release. pointList is copied into a new list so that clearing it below does
    /// not empty the saved stroke; incrementing currentstroke sends the next stroke to the next
    /// renderer.
    /// </summary>
    public void CaptureStrokeEnd()
    {
        this.strokeList.Add(new List<Vector2>(this.pointList));
        this.pointList.Clear();
        this.pointList.TrimExcess();
        currentstroke++;
    }
    /// <summary>
    /// Only x and y are compared. This matters because the stored point arrives with z = 0 while
    /// the cursor point has z = 1. Equality is exact, so any sub-pixel change counts as a move.
    /// </summary>
    private bool CompareVector3Points(Vector3 vec1, Vector3 vec2)
    {
        if (vec1.x == vec2.x && vec1.y == vec2.y)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Centres the pixel point on the screen middle and scales it so y runs from -1 to 1 and x from
    /// -w/h to w/h. Example at 800x600: (800,300) becomes (400,0), then (1,0), then (1.333,0); the
    /// LineRenderer receives it with z = 0.
    /// </summary>
    public Vector2 PointToPosition(Vector2 point)
    {
        float w = Screen.width;
        float h = Screen.height;
        point -= new Vector2(w / 2, h / 2);
        point.Scale(new Vector2(2 / w, 2 / h));
        point.Scale(new Vector2((w / h), 1));
        return point;

    }
    /// <summary>
    /// Needs scene objects named Line1 to Line4, each with a LineRenderer; if one is missing,
    /// GameObject.Find returns null and the GetComponent call throws.
    /// </summary>
    void InitLineRenderers() { 
            GameObject lineDraw_1 = GameObject.Find("Line1");
            this.drawLine_1 = lineDraw_1.GetComponent<LineRenderer>();
            drawLine_1.SetWidth(0.05f, 0.05f);
            drawLine_1.SetColors(Color.black, Color.black);

            GameObject lineDraw_2 = GameObject.Find("Line2");
            this.drawLine_2 = lineDraw_2.GetComponent<LineRenderer>();
            drawLine_2.SetWidth(0.05f, 0.05f);
            drawLine_2.SetColors(Color.black, Color.black);

            GameObject lineDraw_3 = GameObject.Find("Line3");
            this.drawLine_3 = lineDraw_3.GetComponent<LineRenderer>();
            drawLine_3.SetWidth(0.05f, 0.05f);
            drawLine_3.SetColors(Color.black, Color.black);

            GameObject lineDraw_4 = GameObject.Find("Line4");
            this.drawLine_4 = lineDraw_4.GetComponent<LineRenderer>();
            drawLine_4.SetWidth(0.05f, 0.05f);
            drawLine_4.SetColors(Color.black, Color.black);

        }

    /// <summary>
    /// Recognizes every stroke collected since the last reset and then clears the drawing, so each
    /// call consumes the current character; with no strokes, the recognizer gets an empty list.
    /// </summary>
    public Hiramon.RecognitionResult RecognizeLearnStrokes()
    {
        Hiramon.RecognitionResult result = this.recognizer.Recognize(this.strokeList);
        resetDraw();
        return result;
    }
    /// <summary>
    /// The null checks let this run before Start has created the lists or found the renderers;
    /// currentstroke is reset in every case.
    /// </summary>
    public void resetDraw() {
        if (this.pointList != null && this.strokeList != null)
        {
            this.pointList.Clear();
            this.strokeList.Clear();
        }
        if (this.drawLine_1 != null && this.drawLine_2 != null && this.drawLine_3 != null && this.drawLine_4 != null)
        {
            this.drawLine_1.SetVertexCount(0);
            this.drawLine_2.SetVertexCount(0);
            this.drawLine_3.SetVertexCount(0);
            this.drawLine_4.SetVertexCount(0);
        }
        this.currentstroke = 0;
    }

}
