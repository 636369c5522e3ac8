/*
 * Shows one character portrait as separate body and head images, loading each sprite by index from
 * path lists read out of the data/bodies and data/heads text assets. The current indices are
 * cached, so repeating the same index skips the load, and -1 marks an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteContainer : MonoBehaviour
{
    public Image body;
    public Image head;

    [HideInInspector] public int body_path_index;
    [HideInInspector] public int head_path_index;

    private string[] _bodyPaths = null;
    private string[] _headPaths = null;

    private void Start()
    {
        body_path_index = -1;
        head_path_index = -1;
    }

    /// <summary>
    /// The path list is read once per instance. Assigning a body also makes the slot visible, while
    /// InitHead leaves visibility alone.
    /// </summary>
    public void InitBody(int body_path_index)
    {
        if (_bodyPaths == null)
        {
            _bodyPaths = Helper.TextAssetToStringArr(Resources.Load("data/bodies") as TextAsset);
        }

        if (this.body_path_index != body_path_index)
        {
            this.body_path_index = body_path_index;
            body.sprite = Resources.Load<Sprite>(_bodyPaths[body_path_index]);
        }

        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void InitHead(int head_path_index)
    {
        if (_headPaths == null)
        {
            _headPaths = Helper.TextAssetToStringArr(Resources.Load("data/heads") as TextAsset);
        }

        if (this.head_path_index != head_path_index)
        {
            this.head_path_index = head_path_index;
            head.sprite = Resources.Load<Sprite>(_headPaths[head_path_index]);
        }
    }

    /// <summary>
    /// Only an active slot is cleared: it is hidden and both indices go back to -1, so the next
    /// Init call reloads its sprite.
    /// </summary>
    public void Reset()
    {
        if (this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);

            body_path_index = -1;
            head_path_index = -1;
            head.sprite = null;
            body.sprite = null;
        }
    }
}
