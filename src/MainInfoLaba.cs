/*
 * Announcement banner driven by a small state machine over a message queue. AddMessage wakes a
 * hidden banner with Show, and OnShowEnded scrolls the queue head from Label2 into Label1.
 * OnRunningEnded, relayed by LabaShow, starts a hold that Update times; OnWaitingEnded then runs
 * the next message or plays the hide effect, and OnHideEnded either shows again or deactivates the
 * object. Priority 0 outranks 1: a newer priority-0 message purges queued priority-1 ones, and
 * priority-1 entries are evicted first when the queue fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainInfoLaba : MonoBehaviour
{
    private enum State
    {
        show,
        running,
        waiting,
        hide,
        hided
    }

    /// <summary>
    /// str is the text, inte the hold in seconds after scrolling, and prio the priority; only 0 and
    /// 1 are tested.
    /// </summary>
    public struct laba
    {
        public string str;

        public int inte;

        public int prio;
    }

    private float curwaittime;

    private float maxwaittime;

    private List<MainInfoLaba.laba> labalist = new List<MainInfoLaba.laba>();

    private MainInfoLaba.State state = MainInfoLaba.State.hided;

    /// <summary>
    /// The queue is trimmed when it reaches this count right after an add, so it holds at most nine
    /// between calls.
    /// </summary>
    private int maxnumber = 10;

    /// <summary>
    /// Priority of the message on screen, -1 before any has run.
    /// </summary>
    private int curlabapito = -1;

    /// <summary>
    /// Replays whichever effect deactivation cut off; waiting and hided need nothing, since Update
    /// drives the wait.
    /// </summary>
    private void OnEnable()
    {
        if (this.state == MainInfoLaba.State.show)
        {
            base.gameObject.GetComponent<UIPanel>().alpha = 0.01f;
            base.gameObject.animation.Stop();
            base.gameObject.animation.Play("labaeffect1");
            return;
        }
        if (this.state == MainInfoLaba.State.running)
        {
            base.transform.Find("LabaScrollParent/Content/Label1").gameObject.animation.Play();
            base.transform.Find("LabaScrollParent/Content/Label2").gameObject.animation.Play();
            return;
        }
        if (this.state == MainInfoLaba.State.hide)
        {
            base.gameObject.animation.Stop();
            base.gameObject.animation.Play("labaeffect2");
        }
    }

    private void OnDisable()
    {
    }

    public void Show()
    {
        base.gameObject.GetComponent<UIPanel>().alpha = 0.01f;
        base.gameObject.animation.Stop();
        base.gameObject.animation.Play("labaeffect1");
        this.state = MainInfoLaba.State.show;
    }

    public void AddMessage(MainInfoLaba.laba laba)
    {
        if (this.state == MainInfoLaba.State.hided)
        {
            this.Show();
        }
        this.labalist.Add(laba);
        // Eviction runs before the purge, and both run after the add, so the new message is
        // counted and a new priority-0 entry is never itself removed.
        this.RemoveOneLowerPito();
        this.ClearLowerPito();
        // A priority-1 message being held is cut short, and the next one scrolls in at once.
        if (this.state == MainInfoLaba.State.waiting && this.curlabapito == 1)
        {
            this.OnShowEnded();
        }
    }

    public void OnShowEnded()
    {
        // Expects a non-empty queue; every caller has either checked the count or just added.
        this.ClearLowerPito();
        base.transform.Find("LabaScrollParent/Content/Label1").gameObject.GetComponent<UILabel>().text = base.transform.Find("LabaScrollParent/Content/Label2").gameObject.GetComponent<UILabel>().text;
        base.transform.Find("LabaScrollParent/Content/Label2").gameObject.GetComponent<UILabel>().text = this.labalist[0].str;
        this.maxwaittime = this.labalist[0].inte;
        this.curlabapito = this.labalist[0].prio;
        this.labalist.RemoveAt(0);
        base.transform.Find("LabaScrollParent/Content/Label1").localPosition = new Vector3(-366.6f, 0f, 0f);
        base.transform.Find("LabaScrollParent/Content/Label2").localPosition = new Vector3(-366.6f, -25f, 0f);
        base.transform.Find("LabaScrollParent/Content/Label1").gameObject.animation.Play();
        base.transform.Find("LabaScrollParent/Content/Label2").gameObject.animation.Play();
        this.state = MainInfoLaba.State.running;
    }

    public void OnRunningEnded()
    {
        this.curwaittime = 0f;
        this.state = MainInfoLaba.State.waiting;
    }

    public void OnWaitingEnded()
    {
        if (this.labalist.Count > 0)
        {
            this.OnShowEnded();
            return;
        }
        this.state = MainInfoLaba.State.hide;
        base.gameObject.animation.Stop();
        base.gameObject.animation.Play("labaeffect2");
    }

    public void OnHideEnded()
    {
        // AddMessage calls Show only when hided, so messages arriving during the hide animation
        // are picked up here.
        if (this.labalist.Count > 0)
        {
            this.Show();
            return;
        }
        base.gameObject.SetActive(false);
        this.state = MainInfoLaba.State.hided;
    }

    private void ClearLowerPito()
    {
        if (this.labalist.Count == 0)
        {
            return;
        }
        // Example: prios [1,0,1] plus a new 0 become [0,0]; a new 1 leaves the queue unchanged.
        if (this.labalist[this.labalist.Count - 1].prio == 0)
        {
            while (true)
            {
                int i = 0;
                foreach (MainInfoLaba.laba item in this.labalist)
                {
                    if (item.prio == 1)
                    {
                        break;
                    }
                    i++;
                }
                if (i == this.labalist.Count)
                {
                    break;
                }
                this.labalist.RemoveAt(i);
            }
        }
    }

    private void RemoveOneLowerPito()
    {
        if (this.labalist.Count != this.maxnumber)
        {
            return;
        }
        int i = 0;
        foreach (MainInfoLaba.laba item in this.labalist)
        {
            if (item.prio == 1)
            {
                break;
            }
            i++;
        }
        // Example: ten entries all 0 drop the oldest; otherwise the first priority-1 entry goes,
        // possibly the one just added.
        if (i != this.labalist.Count)
        {
            this.labalist.RemoveAt(i);
            return;
        }
        this.labalist.RemoveAt(0);
    }

    private void Update()
    {
        if (this.state != MainInfoLaba.State.waiting)
        {
            return;
        }
        this.curwaittime += Time.deltaTime;
        if (this.curwaittime > this.maxwaittime)
        {
            this.OnWaitingEnded();
        }
    }

    private void Awake()
    {
    }
}
