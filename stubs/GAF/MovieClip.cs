// Stand-in for GAF (Flash animation player): a movie clip playing frames, one an engine frame, and raising its named frame events.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MovieClip : MonoBehaviour
{
    public bool isPlaying;
    public int currentFrame;

    // Made on first use, so that a copy of the object gets lists of its own.
    List<MovieClipEvent> events;
    Dictionary<string, List<Action>> listeners;

    // The clip's timeline.
    public MovieClipTimeline clip
    {
        get { return new MovieClipTimeline(this); }
    }

    // The event raised when the playhead reaches the frame.
    public void AddEvent(int frame, string name)
    {
        if (events == null)
            events = new List<MovieClipEvent>();
        events.Add(new MovieClipEvent(frame, name));
    }

    public void Listen(string eventName, Action callback)
    {
        if (listeners == null)
            listeners = new Dictionary<string, List<Action>>();
        List<Action> list;
        if (!listeners.TryGetValue(eventName, out list))
        {
            list = new List<Action>();
            listeners[eventName] = list;
        }
        list.Add(callback);
    }

    public void Play()
    {
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }

    void Update()
    {
        if (!isPlaying)
            return;
        currentFrame++;
        if (events == null)
            return;
        MovieClipEvent[] now = events.ToArray();
        for (int i = 0; i < now.Length; i++)
        {
            if (now[i].frame == currentFrame)
                Raise(now[i].name);
        }
    }

    void Raise(string eventName)
    {
        List<Action> list;
        if (listeners == null || !listeners.TryGetValue(eventName, out list))
            return;
        Action[] now = list.ToArray();
        for (int i = 0; i < now.Length; i++)
            now[i]();
    }
}

public class MovieClipEvent
{
    public int frame;
    public string name;

    public MovieClipEvent(int frame, string name)
    {
        this.frame = frame;
        this.name = name;
    }
}

public class MovieClipTimeline
{
    MovieClip owner;

    public MovieClipTimeline(MovieClip owner)
    {
        this.owner = owner;
    }

    // Puts the playhead on the frame and plays on from there.
    public void gotoAndPlay(int frame)
    {
        owner.currentFrame = frame;
        owner.isPlaying = true;
    }

    public void gotoAndPlay(uint frame)
    {
        gotoAndPlay((int)frame);
    }
}
