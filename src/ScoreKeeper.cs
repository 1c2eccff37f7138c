/*
 * Carries the score and sublevel across one scene load. DontDestroyOnLoad in Start keeps the
 * object alive. GameManager writes it when a level completes, then reads and destroys it in the
 * next scene.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour
{
	public int score;
    public int subLevel;

    void Start ()
    {
        DontDestroyOnLoad (gameObject);
    }

    public void SetScore(int _score){
        score = _score;
        
    }
    public int GetScore()
    {
        return score;
    }

    public void SetSublevel(int _subLevel)
    {
        subLevel = _subLevel;

    }

    public int GetSublevel()
    {
        return subLevel;
    }

}
