/*
 * Base for every server call: a subclass supplies the page and the JSON body, and this class sends
 * it and reports back. Start shows the loader, Run encodes the body and starts sendRequest on a
 * freshly instantiated CoroutineManager, and sendRequest posts to the shared static server URL,
 * stores status and body, then calls OnFinished. OnFinished picks the error or success path,
 * drives the loader or container views, calls the matching callback and destroys the coroutine
 * host.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Threading;
using SydatiaNewsEngine;
using Facebook.Unity;
using System;
using RenviRio;
using LitJson;

public abstract class AbstractService
{
    private object m_Handle = new object();
    private bool m_IsDone;
    private Thread m_Thread;

    /// <summary>
    /// Static, so switchUrlTo changes the target of every service's later requests; isProd and
    /// isPreprod compare against it.
    /// </summary>
    private static string SERVER_URL = "https://api.game.example";

    /// <summary>
    /// Filled by sendRequest before OnFinished runs; callbacks read statusCode, response and
    /// serverError from here.
    /// </summary>
    public long statusCode;
    public string response;
    public ServerError serverError;
    /// <summary>
    /// Optional; sent as a hash header only when not null.
    /// </summary>
    public string hash;

    /// <summary>
    /// Used only when containersManager is null; containersManager takes precedence in both Start
    /// and OnFinished.
    /// </summary>
    public GameObject onlyLoader;
    public AsyncContainerManager containersManager;

    private GameObject coroutineManager;

    /// <summary>
    /// Set by subclasses to keep ERROR_NO_DUNGEON_FOUND from switching scenes, so the error
    /// callback runs instead.
    /// </summary>
    protected bool ignoreDungeonNotFound;

    private Action done;
    private Action error;

    public AbstractService(Action _done, Action _error)
    {
        this.done = _done;
        this.error = _error;
    }

    public static bool isProd()
    {
        return SERVER_URL.Equals("https://api.game.example");
    }

    public static bool isPreprod()
    {
        return SERVER_URL.Equals("https://preprod.game.example");
    }

    public static void switchUrlTo(string url)
    {
        SERVER_URL = url;
    }

    public bool IsDone
    {
        get
        {
            bool temp;
            lock (m_Handle)
            {
                temp = m_IsDone;
            }
            return temp;
        }
        set
        {
            lock (m_Handle)
            {
                m_IsDone = value;
            }
        }
    }

    private void Run()
    {
        // The body is encoded here, at send time, so subclasses read player data as it is when the
        // request starts.
        string json = JSONEncode();

        // Each request gets its own coroutine host, which OnFinished destroys on both the error
        // and the success path.
        this.coroutineManager = (GameObject) GameObject.Instantiate(Resources.Load("prefabs/request/CoroutineManager"));
        this.coroutineManager.GetComponent<CoroutineManager>().StartCoroutine(sendRequest(json));
    }
    
    private IEnumerator sendRequest(string json)
    {
        // Put builds a request with the JSON as its upload body; the method is then changed to
        // POST, so that body goes out as a POST.
        UnityWebRequest request = UnityWebRequest.Put(SERVER_URL+GetServerPage(), json);
        request.SetRequestHeader("version", "2.0");
        request.method = "POST";
        request.SetRequestHeader("Content-Type", "application/json");
        // The header joins the current platform's hash code and the per-platform string with a
        // dash.
        request.SetRequestHeader("hashVersion", DevUtils.getCurrentPlatform().GetHashCode()+"-"+this.GetHashForPlatform());
        if(hash != null)
            request.SetRequestHeader("hash", hash);

        yield return request.Send();

        // Transport errors and HTTP error codes land here, with their code; any other response
        // counts as 200, and server errors in its body are detected in OnFinished from the text.
        if (request.isError || request.responseCode < 0 || request.responseCode >= 400)
        {
            Debug.Log("error : " + request.error);
            this.statusCode = request.responseCode;
            this.response = request.downloadHandler.text;
        }
        else
        {
            this.statusCode = 200;
            this.response = request.downloadHandler.text;
        }
        request.Dispose();
        this.OnFinished();
    }

    /// <summary>
    /// Checks run in order, so web wins over every other case and the DRM-free flag is tested
    /// before the standalone check; Android picks its free variant when IS_F2P is set. An unmatched
    /// platform logs an error and sends NO_HASH.
    /// </summary>
    public string GetHashForPlatform()
    {
        if (DevUtils.isWeb())
        {
            return DevUtils.WEB_HASH;
        } else if (DevUtils.IS_DRM_FREE)
        {
            return DevUtils.DRM_FREE_HASH;
        } else if (DevUtils.isStandAlone())
        {
            return DevUtils.STEAM_HASH;
        } else if (DevUtils.isAndroid())
        {
            if (DevUtils.IS_F2P)
            {
                return DevUtils.ANDROID_FREE_HASH;
            }
            return DevUtils.ANDROID_HASH;
        } else if (DevUtils.isIOS())
        {
            return DevUtils.IOS_HASH;
        }

        Debug.LogError("PLATFORM NOT MANAGED FOR REST SERVICES");
        return "NO_HASH";

    }

    public virtual void Start()
    {
        // With network restriction on, nothing happens at all: no loader, no request, and neither
        // callback is called.
        if (DevUtils.IS_NETWORK_RESTRICTED)
        {
            return;
        }

        if (this.containersManager != null)
        {
            this.containersManager.displayLoader();
        } else if (this.onlyLoader != null) {
            this.onlyLoader.SetActive(true);
        }
        this.Run();
    }

    public virtual bool Update()
    {
        return false;
    }

    public virtual void Abort()
    {
        this.m_Thread.Abort();
    }

    private void OnFinished()
    {
        // A response counts as failed when the status is not 200 or when the body holds both
        // errorCode and errorMessage; a 200 whose body contains both still takes the error path.
        if (this.statusCode != 200 || (this.response.Contains("errorCode") && this.response.Contains("errorMessage")))
        {
            Debug.LogError(this.GetServerPage() + " " + this.statusCode + " response with error : " + this.response);
            this.coroutineManager.GetComponent<CoroutineManager>().Destroy();

            if (this.error == null)
            {
                Debug.LogError("Warning, error action isn't defined");
            }

            if (this.error != null)
            {
                try
                {
                    // Inside the try, so a body that cannot be parsed becomes a ServerError
                    // carrying the exception message, and the error callback still runs.
                    this.serverError = JsonMapper.ToObject<ServerError>(this.response);

                    // Outside MenuScene this loads ProfileScene and returns before the error
                    // callback and before the retry view is shown.
                    if (this.serverError.errorMessage.Equals("ERROR_NO_DUNGEON_FOUND") && !this.ignoreDungeonNotFound)
                    {
                        Scene activeScene = SceneManager.GetActiveScene();
                        if (!activeScene.name.Equals("MenuScene"))
                        {
                            Debug.Log("go to profile scene");
                            SceneManager.LoadScene("ProfileScene");
                            return;
                        }
                    }


                    // Shows a blocking info window on the scene's Canvas object and returns, again
                    // skipping the error callback and the retry view.
                    if (this.serverError.errorMessage.Equals("ERROR_CLIENT_OUTDATED"))
                    {
                        Transform canvasTransfrom = GameObject.Find("Canvas").transform;
                        GameObject warningContaier = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/windows/infoContainer"));
                        warningContaier.transform.SetParent(canvasTransfrom);
                        warningContaier.transform.localScale = new Vector3(1, 1, 1);
                        warningContaier.transform.localPosition = new Vector3(0, 0, 0);
                        warningContaier.GetComponent<InfoContainer>().showInfo(Strings.Get("YOU_NEED_UPDATE_CLIENT"));
                        warningContaier.GetComponent<InfoContainer>().setInfoWindowAsBlocker();
                        return;
                    }
                }
                catch (Exception e)
                {
                    this.serverError = new ServerError();
                    this.serverError.errorMessage = e.Message;
                }
                // Called outside the try, so an exception thrown by the callback is not caught
                // here.
                this.error();
            }
            // The retry or loader update runs even when no error callback is set.
            if (this.containersManager != null)
            {
                this.containersManager.displayRetry();
            } else
            if (this.onlyLoader != null) {
                this.onlyLoader.SetActive(false);
            }
            return;
        }
        else
        {
            if (this.containersManager != null)
            {
                this.containersManager.displayContent();
            }
            else
            if (this.onlyLoader != null)
            {
                this.onlyLoader.SetActive(false);
            }
            // done runs after the content is shown and before the coroutine host is destroyed.
            if (this.done != null)
                this.done();
        }
        this.coroutineManager.GetComponent<CoroutineManager>().Destroy();
    }

    public abstract string GetServerPage();
    public abstract string JSONEncode();
}
