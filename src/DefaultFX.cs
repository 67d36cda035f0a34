/*
 * Plays a randomly chosen clip from _fxs on this object's AudioSource, either at once or after a
 * real-time delay polled in Update, and stops any clip already playing first. The AudioSource is
 * looked up lazily on first use.
 */
using System;
using UnityEngine;

public class DefaultFX : MonoBehaviour
{
    public AudioClip[] _fxs;

    private AudioSource _audioSource;
    private int _lastPlayed = 0;
    /// <summary>
    /// Null when no delayed play is pending; set together with _time by PlayDelayedFX.
    /// </summary>
    private float? _delay;
    private float _time;

    private void Start()
    {
    }

    public void PlayFX(float volume)
    {
        if (_audioSource == null)
        {
            _audioSource = GetComponent<AudioSource>();
        }
        _audioSource.volume = volume;
        PlayFX();
    }

    public bool IsPlaying
    {
        get
        {
            if (_audioSource == null)
            {
                _audioSource = GetComponent<AudioSource>();
            }
            return _audioSource.isPlaying;
        }
    }

    public void PlayDelayedFX(float delay)
    {
        // A later call replaces any pending delay and restarts the timer.
        _delay = delay;
        _time = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        // Real time is used, so the delay elapses even when the time scale is zero; clearing
        // _delay first makes it fire only once.
        if (_delay != null && (Time.realtimeSinceStartup - _time) > _delay.Value)
        {
            _delay = null;
            PlayFX();
        }
    }

    public void PlayFX()
    {        
        // Avoids repeating the previous clip when there is more than one: with 3 clips, last 2 and
        // a roll of 2, it steps to (2+1)%3 = 0. Since _lastPlayed starts at 0, clip 0 is also
        // skipped on the first play.
        int toPlay = UnityEngine.Random.Range(0, _fxs.Length);
        if (_fxs.Length != 1)
        {
            if (toPlay == _lastPlayed)
            {
                toPlay = (toPlay + 1) % _fxs.Length;
            }
        }
         
        if (_audioSource == null)
        {
            _audioSource = GetComponent<AudioSource>();
        }
        if (_audioSource.isPlaying)
        {
            _audioSource.Stop();
        }
        _audioSource.clip = _fxs[toPlay];
        _audioSource.Play();
        _lastPlayed = toPlay;
    }

    public void StopFX()
    {
        if (_audioSource != null)
        {
            _audioSource.Stop();
        }
    }
}
