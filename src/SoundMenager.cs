using UnityEngine;

public enum SoundGame
{
    Gameover,
    Score,
    ballMove,
    click1,
    coinsCollection,
    demo3Sound,
    dragAllCubes,
    dragCube,
    joinReward,
    levelCompleted,
    modeUnlock,
    oneLeft,
    pressBtn,
    rightArea,
    star,
    startBtn,
    swipe,
    twoLeft,
    wrongArea
}

/// <summary>
/// One AudioSource per sound of the game; the sources are public so that callers can check and stop
/// them. oneLeft and twoLeft play the sources named oneTargetLeft and twoTargetLeft.
/// </summary>
public class SoundMenager : MonoBehaviour
{
    public static SoundMenager Singlton;

    public AudioSource Gameover, Score, ballMove, click1, coinsCollection, demo3Sound, dragAllCubes, dragCube,
        joinReward, levelCompleted, modeUnlock, oneTargetLeft, pressBtn, rightArea, star, startBtn, swipe,
        twoTargetLeft, wrongArea;

    // Set in Awake so that every Start in the scene can already play a sound.
    void Awake()
    {
        Singlton = this;
    }

    public void PlaySound(SoundGame sound)
    {
        switch (sound)
        {
            case SoundGame.Gameover: Gameover.Play(); break;
            case SoundGame.Score: Score.Play(); break;
            case SoundGame.ballMove: ballMove.Play(); break;
            case SoundGame.click1: click1.Play(); break;
            case SoundGame.coinsCollection: coinsCollection.Play(); break;
            case SoundGame.demo3Sound: demo3Sound.Play(); break;
            case SoundGame.dragAllCubes: dragAllCubes.Play(); break;
            case SoundGame.dragCube: dragCube.Play(); break;
            case SoundGame.joinReward: joinReward.Play(); break;
            case SoundGame.levelCompleted: levelCompleted.Play(); break;
            case SoundGame.modeUnlock: modeUnlock.Play(); break;
            case SoundGame.oneLeft: oneTargetLeft.Play(); break;
            case SoundGame.pressBtn: pressBtn.Play(); break;
            case SoundGame.rightArea: rightArea.Play(); break;
            case SoundGame.star: star.Play(); break;
            case SoundGame.startBtn: startBtn.Play(); break;
            case SoundGame.swipe: swipe.Play(); break;
            case SoundGame.twoLeft: twoTargetLeft.Play(); break;
            case SoundGame.wrongArea: wrongArea.Play(); break;
        }
    }
}
