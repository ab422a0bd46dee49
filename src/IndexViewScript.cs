/*
 * Builds a scrolling index of a PDF document, with one item for each pair of pages, by cloning a
 * hidden template under that template's parent. It later recolors those items to mark the selected
 * page. paintIndex must run as a coroutine first, because it fills the list that updateAgain
 * walks; until then updateAgain does nothing. The highlight color depends on the active user's age
 * value from GameState.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Paroxe.PdfRenderer;



public class IndexViewScript : MonoBehaviour
{
    public GameObject m_ThumbnailItemPrefab;
    public GameObject scrollBar;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;
    private List<IndexPlaceholderScript> m_ThumbnailList;

    private bool initialized = false;

    void Start()
    {
    }

    public IEnumerator paintIndex(
        PDFDocument document
    )
    {
        // A second call exits at once, so the items are built only once per component. The flag is
        // set before the first yield, so a call that overlaps the first one also stops.
        if (initialized)
        {
            yield break;
        }
        m_ThumbnailList = new List<IndexPlaceholderScript>();
        initialized = true;
        int count = document.GetPageCount();
        int currentPage = GameState.Instance.CurrentPageBookSelected;        
        // The template is hidden so that only its clones show, and each clone is re-activated
        // after instantiation.
        m_ThumbnailItemPrefab.gameObject.SetActive(false);
        // Steps by two, so a 7-page document gets items started at indices 0, 2, 4 and 6.
        for (int i = 0; i < count; i += 2)
        {
            IndexPlaceholderScript ph = Instantiate(m_ThumbnailItemPrefab.gameObject).GetComponent<IndexPlaceholderScript>();
            ph.transform.SetParent(m_ThumbnailItemPrefab.transform.parent, false);
            ph.gameObject.SetActive(true);

            StartCoroutine(ph.updateWithPdfDocument(document, i));
            // Each item joins the list only after this delay, so an updateAgain call made during
            // building sees only part of the list.
            yield return new WaitForSeconds(0.15f);
            m_ThumbnailList.Add(ph);
        }
    }
    public void updateAgain()
    {
        if (m_ThumbnailList == null)
        {
            return;
        }
        Debug.Log("tendria que actualizar to");
        foreach (var item in m_ThumbnailList)
        {
            // An age outside 1 to 6 leaves the matched item's background unchanged, but its text
            // still turns white.
            if (item.pageInit == GameState.Instance.CurrentPageBookSelected)
            {
                switch (GameState.Instance.ActiveUserAge)
                {
                    case 1:
                        item.GetComponent<RawImage>().color = new Color(0f / 255f, 176f / 255f, 163f / 255f, 1);
                        break;
                    case 2:
                        item.GetComponent<RawImage>().color = new Color(227f / 255f, 136f / 255f, 158f / 255f, 1);
                        break;
                    case 3:
                        item.GetComponent<RawImage>().color = new Color(36f / 255f, 182f / 255f, 198f / 255f, 1);
                        break;
                    case 4:
                        item.GetComponent<RawImage>().color = new Color(130f / 255f, 187f / 255f, 73f / 255f, 1);
                        break;
                    case 5:
                        item.GetComponent<RawImage>().color = new Color(226f / 255f, 197f / 255f, 151f / 255f, 1);
                        break;
                    case 6:
                        item.GetComponent<RawImage>().color = new Color(109f / 255f, 214f / 255f, 218f / 255f, 1);
                        break;
                    default:
                        break;
                }
                item.texto.color = new Color(255/255f, 255/255f, 255/255f, 1);
            }
            else
            {
                item.GetComponent<RawImage>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 0);
                item.texto.color = new Color(000 / 255f, 000 / 255f, 000 / 255f, 1);
            }
        }
    }

    public void SnapTo(RectTransform target)
    {
    }


}
