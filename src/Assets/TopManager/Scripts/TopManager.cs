/*
 * Keeps a single TopManager in the static instance; any later copy destroys its whole GameObject
 * during Awake, so the first one stays.
 */
using UnityEngine;


public class TopManager : MonoBehaviour
{
    public static TopManager instance;
    public GameObject topScene;
    void Awake()
    {
        getInstance();
    }
    public void getInstance()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }
    void Start()
    {

    }

    void Update()
    {

    }
	
}
