/*
 * Switches one screen between three views: content, a loader and a retry panel. Each display
 * method activates exactly one of the three and deactivates the other two, so all three objects
 * must be set; AbstractService calls them as a request starts, fails or succeeds.
 */
using UnityEngine;

public class AsyncContainerManager {
    public GameObject content;
    public GameObject loader;
    public GameObject retryContainer;

    public AsyncContainerManager(GameObject content, GameObject loader, GameObject retryContainer)
    {
        this.content = content;
        this.loader = loader;
        this.retryContainer = retryContainer;
    }

    public void displayLoader()
    {
        this.content.SetActive(false);
        this.loader.SetActive(true);
        this.retryContainer.SetActive(false);
    }

    public void displayRetry()
    {
        this.content.SetActive(false);
        this.loader.SetActive(false);
        this.retryContainer.SetActive(true);
    }

    public void displayContent()
    {
        this.content.SetActive(true);
        this.loader.SetActive(false);
        this.retryContainer.SetActive(false);
    }
}
