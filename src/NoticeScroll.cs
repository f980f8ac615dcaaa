/*
 * Fetches an announcement text over HTTP and routes it to one of two notice displays according to
 * its prefix. Half a second after Start, a background thread begins polling the endpoint every 4
 * seconds. ReadNoticeFromWWW does the same fetch once through Unity's WWW and records the outcome
 * in state. A reply beginning "user&" goes to userNotice, while one beginning "system&" goes to
 * systemNotice and clears userNotice.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using System;

public class NoticeScroll : MonoBehaviour 
{

    private string notice;
    private enum NoticeRefresh { NONENOTICE, USERNOTICE, SYSTEMNOTICE };
    /// <summary>
    /// Holds NONENOTICE, the enum default, until a fetch path sees a prefixed reply and sets
    /// USERNOTICE or SYSTEMNOTICE.
    /// </summary>
    private NoticeRefresh noticeVar ;
    public SystemNotice systemNotice;
    public NoticeUp userNotice;
    /// <summary>
    /// ReadNoticeFromWWW moves this from LOADING to ERROR, END or NONET.
    /// </summary>
    private LoadState state = LoadState.LOADING;
    private Thread noticeThread;

    // Use this for initialization
    IEnumerator Start ()
    {
        // Because the thread sleeps before each request, the first poll lands about 4.5 s after
        // Start.
        yield return new WaitForSeconds(0.5f);
        noticeThread = new Thread (new ThreadStart (GetNotice));
        // A background thread does not keep the process alive at quit.
        noticeThread.IsBackground = true;
        noticeThread.Start ();
    }

    void OnDisable ()
    {
        if (noticeThread != null) 
        {
            // The polling loop never ends by itself: interrupting its sleep ends the thread when the
            // component is disabled.
            noticeThread.Interrupt ();
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }

    IEnumerator ReadNoticeFromWWW()
    {
        if (Internal.isConnectInternal()) 
        {
            string url = SourcesPath.BaseURL + "getAnnouncement.php";
            if (!url.StartsWith ("http://")) {
                url = "http://" + url;
            }
            WWW www = new WWW(url);
            // Suspends the coroutine until the download finishes or fails.
            yield return www;
            if (www.error != null) {
                Debug.Log ("www false");
                state = LoadState.ERROR;
            } else if (www.isDone) {
                notice = www.text;
                state = LoadState.END;
                print (notice);
                if (notice.StartsWith("user&")) {
                    noticeVar = NoticeRefresh.USERNOTICE;
                    // For example, "user&Hello" becomes "Hello" once Substring(5) drops the
                    // five-character prefix; a bare "user&" leaves an empty string and updates
                    // nothing.
                    notice = notice.Substring(5);
                    if (notice != string.Empty && userNotice != null)
                    {
                        userNotice.SetNoticeContent (notice);
                    }
                } else if (notice.StartsWith ("system&"))  {
                    noticeVar = NoticeRefresh.SYSTEMNOTICE;
                    notice = notice.Substring(7);
                    if (notice != string.Empty && systemNotice != null)
                    {
                        systemNotice.SetNoticeContent (notice);
                        userNotice.NoticeClear();
                    }
                }
            }
            // Runs after both the error and the success branch.
            www.Dispose();
            www = null;
        }
        else
        {
            state = LoadState.NONET;
        }
    }

	private void GetNotice()
	{
		try {
		while (true) 
		{
			// An interrupt during this sleep throws ThreadInterruptedException, which is not a
			// WebException, so it escapes the inner catch.
			Thread.Sleep (4000);
			try {
			WebRequest request = WebRequest.Create ("http://announcements.example/smalljs/getAnnouncement.php?flag=visit");
			HttpWebResponse resp = (HttpWebResponse)request.GetResponse ();
			Stream respStream = resp.GetResponseStream();
			// Disposing the reader also closes the response stream.
			using (StreamReader sr = new StreamReader (respStream)) 
			{
				String result = sr.ReadToEnd ();
				Debug.Log (result);
				if (result.StartsWith("user&")) {
					noticeVar = NoticeRefresh.USERNOTICE;
					result = result.Substring(5);
					if (result !=  string.Empty)
					{
						userNotice.SetNoticeContent (result);
					}
				} else if (result.StartsWith ("system&"))  {
					noticeVar = NoticeRefresh.SYSTEMNOTICE;
					// Substring(7) strips "system&". Replies with neither prefix change no
					// display.
					result = result.Substring(7);
					if (result != string.Empty)
					{
						systemNotice.SetNoticeContent (result);
						userNotice.NoticeClear();
					}
				}
			}
			} catch (WebException e) {
				// A failed poll (no network, an error status) is skipped; the next one comes 4 s later.
				Debug.Log (e.Message);
			}
		}
		} catch (Exception e) {
			// Reached when the interrupt or any non-web error leaves the loop, which ends polling
			// for good.
			Debug.Log (e.Message);
		}
	}
}
