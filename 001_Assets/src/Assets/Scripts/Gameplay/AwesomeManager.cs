/*
 * Shows pooled floating texts for big shape matches and chain scores, moves them while their
 * animation plays, and returns them to their pool once it stops. Normal and high-score texts have
 * separate pools (four and three objects) and separate active lists. ReportShapeCount and
 * ShowScoreEffect lead to AwesomeShow or SpawnScoreText. These take an object from a pool, set its
 * label, scale and clip, request a sound through Postmaster and add it to an active list that
 * Update drains. Start subscribes to two stage-transition messages and OnDestroy unsubscribes;
 * only the finished-transition message changes anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwesomeManager : MonoBehaviour
{
    public GameObject myTextMesh;
    public GameObject myHighScoreTextMesh;
    public List<string> myStrings;

    private GameObjectPool myTextMeshPool;
    private GameObjectPool myHighScoreTextMeshPool;

    private List<GameObject> myActiveTexts;
    private List<GameObject> myActiveHighScoreTexts;

    UILabel myUiLabel;

    /// <summary>
    /// Base scale for both kinds of text. Spawns multiply it by a factor and recycling sets it
    /// back, so a reused object never keeps an enlarged scale.
    /// </summary>
    Vector3 myDefaultScale = new Vector3(0.0039f, 0.0039f, 0.0039f);

	void Start () 
    {
        myActiveTexts = new List<GameObject>(4);
        myTextMeshPool = new GameObjectPool(myTextMesh, 4, null, null, true);

        myActiveHighScoreTexts = new List<GameObject>(3);
        myHighScoreTextMeshPool = new GameObjectPool(myHighScoreTextMesh, 3, null, null, true);

        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().AddSubsriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
	}

    void OnDestroy()
    { 
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE);
        Postmaster.GetInstance().RemoveSubscriber(RecieveMessage, PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_STARTED);
    }

    void Update()
    {
        UpdateNormalScoreTexts();
        UpdateHighScoreTexts();
    }

    void UpdateNormalScoreTexts()
    {
        // Walks backwards so that RemoveAt(i) only shifts elements that have already been visited.
        for (int i = myActiveTexts.Count - 1; i >= 0; --i)
        {
            GameObject go = myActiveTexts[i];

            if (go.animation.isPlaying)
            {
                // move from the sides to the middle of both planes
                Vector3 pos = go.transform.position;
                
                // Only texts outside the band -1.5..1.5 in x are pulled. Each frame covers the
                // fraction deltaTime of the remaining way to (0, 0, z): at 60 fps a text at x = 3
                // moves to 2.95, and it slows as it gets closer.
                if(pos.x < -1.5f || pos.x > 1.5f)
                {
                    Vector3 center = new Vector3(0, 0, pos.z);
                    Vector3 dir = center - pos;
                    pos += dir * Time.deltaTime;
                    go.transform.position = pos;
                }
            }
            else
            {

                // A stopped animation marks the text as finished. Scale is reset before pooling
                // because both spawn paths scale the object up.
                myActiveTexts[i].transform.localScale = myDefaultScale;
                myTextMeshPool.Destroy(myActiveTexts[i]);
                myActiveTexts.RemoveAt(i);
            }
        }
    }

    void UpdateHighScoreTexts()
    {
        for (int i = myActiveHighScoreTexts.Count - 1; i >= 0; --i)
        {
            GameObject go = myActiveHighScoreTexts[i];

            if (go.animation.isPlaying)
            {
                // move from the sides to the middle of both planes
                Vector3 pos = go.transform.position;

                // Unlike normal texts, high-score texts are pulled toward the centre every frame,
                // with no dead band.
                Vector3 center = new Vector3(0, 0, pos.z);
                Vector3 dir = center - pos;
                pos += dir * Time.deltaTime;
                go.transform.position = pos;

            }
            else
            {
                myActiveHighScoreTexts[i].transform.localScale = myDefaultScale;
                myHighScoreTextMeshPool.Destroy(myActiveHighScoreTexts[i]);
                myActiveHighScoreTexts.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Sums, over every other active normal text, the unit vector pointing away from it divided by
    /// twice the distance. A text 0.5 away adds a push of length 1, one 2 away adds 0.25, and one
    /// at the same spot is skipped to avoid dividing by zero.
    /// </summary>
    Vector3 Separation(GameObject aObject)
    {
        Vector3 lResult = Vector3.zero;
        Vector3 firstPos = aObject.transform.position;

        for (int i = myActiveTexts.Count - 1; i >= 0; --i)
        {
            Vector3 secPos = myActiveTexts[i].transform.position;

            if (aObject != myActiveTexts[i])
            {
                Vector3 distVec = firstPos - secPos;

                float distance = distVec.magnitude;

                if (distance == 0)
                    continue;

                lResult += distVec.normalized / (distance * 2);
            }
        }

        return lResult;
    }


    /// <summary>
    /// Counts below 4 show nothing. Counts 4 to 7 use scale 1 and counts above 7 use 1.3: for
    /// example, 5 gives 1 and 8 gives 1.3.
    /// </summary>
    public void ReportShapeCount(int aCount, Vector3 aPosition)
    {
        if (aCount >= 4)
        {
            if (aCount > 7)
            {
                AwesomeShow(ref aPosition, aCount, new Vector4(1, 1, 1, 1), 1.3f);
            }
            else
            {
                AwesomeShow(ref aPosition, aCount, new Vector4(1, 1, 1, 1), 1);
            }
        }
    }

    /// <summary>
    /// Spawns at the last chained object's position, at twice the default scale.
    /// </summary>
    public void ShowScoreEffect(GameObject aLastObjectInChain, int aScore, int aChainCount)
    {
        Vector3 spawnPosition = aLastObjectInChain.transform.position;

        SpawnScoreText(aScore, aChainCount, ref spawnPosition, 2f);
    }

    /// <summary>
    /// Components are written in 0–255 and divided by 255 into Unity's 0–1 range. Any type not
    /// listed stays white.
    /// </summary>
    Color GetTextColor(GameShape.SHAPE_TYPE aShapeType)
    {
        Color color = new Color(1, 1, 1, 1);

        if(aShapeType == GameShape.SHAPE_TYPE.ST_CUBE)
        {
            color = new Color(163.0f, 52.0f, 212.0f, 255.0f) / 255.0f;
        }

        else if(aShapeType == GameShape.SHAPE_TYPE.ST_HEXAGON)
        {
            color = new Color(184.0f, 220.0f, 31.0f, 255.0f) / 255.0f;
        }

        else if(aShapeType == GameShape.SHAPE_TYPE.ST_SPHERE)
        {
            color = new Color(0.0f, 168.0f, 231.0f, 255.0f) / 255.0f;
        }

        else if(aShapeType == GameShape.SHAPE_TYPE.ST_TRIANGLE)
        {
            color = new Color(254.0f, 63.0f, 214.0f, 255.0f) / 255.0f;

        }

        return color;
    }

    void RecieveMessage(EventMessage aMessage)
    {
        // Labels of active normal texts are blanked rather than recycled. Those objects still
        // leave the list once their animation ends.
        if (aMessage.PMMessageType == PMMessageType.PM_GAME_TRANSITION_NEXT_STAGE_DONE)
        {
            for (int i = myActiveTexts.Count - 1; i >= 0; --i)
            {
                myActiveTexts[i].GetComponentInChildren<UILabel>().text = string.Empty;
            }
        }
    }

    /// <summary>
    /// aPosition is passed by ref but only read. The text is placed at z = -1, whatever the z of
    /// the source point.
    /// </summary>
    public void AwesomeShow(ref Vector3 aPosition, int aCount, Vector4 color, float scale)
    {
        GameObject go = myTextMeshPool.Get();
        go.transform.localScale = myDefaultScale * scale;
        go.transform.position = new Vector3(aPosition.x, aPosition.y, -1);

        // Count 4 maps to index 0, so counts 4 to 7 read myStrings[0..3] and need at least four
        // entries. Counts above 7 instead build a localised text with the count in it and call
        // ExecuteSystemAt with 30.
        int index = aCount - 4;
        string longText = string.Empty;

        if(aCount > 7)
        {
            longText = "_Long";
            go.GetComponentInChildren<UILabel>().text = Localization.instance.Get("Wow") + aCount.ToString() + Localization.instance.Get("InRow");

            RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(aPosition, 30);
        }
        else
        {
            go.GetComponentInChildren<UILabel>().text = myStrings[index];
        }

        
        // Texts left of x = 0 play the Right clip and all others play the Left one; counts above 7
        // add _Long. The resulting clip name must exist on the pooled prefab.
        if(aPosition.x < 0)
            go.animation.Play("Anim_AwesomeTextRight" + longText);
        else
            go.animation.Play("Anim_AwesomeTextLeft" + longText);

        myActiveTexts.Add(go);

        // The sound index is capped at 9, so names run from AT_AWESOME_TEXT_1 for count 4 to
        // AT_AWESOME_TEXT_10 for counts of 13 or more. For example, count 9 gives index 5 and
        // AT_AWESOME_TEXT_6. Enum.Parse throws if the name is missing from AudioType.
        if (index > 9)
            index = 9;

        string addThis = "AT_AWESOME_TEXT_";
        addThis += ((1 + index).ToString());
        AudioType t = (AudioType)System.Enum.Parse(typeof(AudioType), addThis);

        Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, t);

    }

    /// <summary>
    /// The threshold is 1500, or 9000 in static win mode. Scores at or above it pick
    /// AT_AWESOME_TEXT_12 to 15, because the int form of Random.Range excludes its upper bound, so
    /// 11..14 plus one. Positive scores below it pick AT_AWESOME_TEXT_1 to 10. Zero or negative
    /// scores spawn nothing at all.
    /// </summary>
    void SpawnScoreText(int aScore, int aCount, ref Vector3 aPosition, float scale)
    {
        int index = aCount - 3;
        GameObject go = null;
        int hsThreshold = 1500;

        if (MainSingleton.GetInstance().myCurrentWincondition == WIN_CONDITION_MODE.WC_STATIC)
        {
            hsThreshold = 9000;
        }

        if(aScore >= hsThreshold)
        {
            index = Random.Range(11, 15);

            string addThis = "AT_AWESOME_TEXT_";
            addThis += ((1 + index).ToString());
            AudioType t = (AudioType)System.Enum.Parse(typeof(AudioType), addThis);

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, t);

            // The high-score text keeps whatever scale the pool holds, so the scale argument has
            // no effect here. It sits at z = -1.
            go = myHighScoreTextMeshPool.Get();
            go.transform.position = new Vector3(aPosition.x, aPosition.y, -1);
            go.GetComponentInChildren<UILabel>().text = Localization.instance.Get("Wow") + aScore.ToString() + Localization.instance.Get("Points");

            RootSingleton.GetInstance().ParticleSystemFactory.ExecuteSystemAt(aPosition, 30);

            if (aPosition.x < 0)
                go.animation.Play("Anim_AwesomeTextRight_Long");
            else
                go.animation.Play("Anim_AwesomeTextLeft_Long");

            myActiveHighScoreTexts.Add(go);

        }
        else if(aScore > 0)
        {
            index = Random.Range(0, 10);
            string addThis = "AT_AWESOME_TEXT_";
            addThis += ((1 + index).ToString());
            AudioType t = (AudioType)System.Enum.Parse(typeof(AudioType), addThis);

            Postmaster.GetInstance().SendMessage(PMMessageType.PM_PLAY_SOUND, t);

            // Plain score texts are scaled by the argument, sit at z = -0.1 and play the default
            // clip; Update pulls them only once they are outside the x band.
            go = myTextMeshPool.Get();
            go.transform.localScale = myDefaultScale * scale;
            go.transform.position = new Vector3(aPosition.x, aPosition.y, -0.1f);
            go.GetComponentInChildren<UILabel>().text = aScore.ToString();
            go.animation.Play();

            myActiveTexts.Add(go);
        }


    }

}
