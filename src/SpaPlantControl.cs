/*
 * A panel holding the current tool plant, which slides between a hidden spot and a shown spot.
 * When the injected category signal names a new category, it slides out, swaps the plant object,
 * and slides back in. The hidden spot is the starting local position, and the shown spot is that
 * position plus m_ShowOffset. A shared m_IsMoving flag keeps slides from overlapping.
 */
using UnityEngine;
using System.Collections;


public class SpaPlantControl : TabTale.GameView {

	[Inject]
	public SpaCategorySignal m_CategorySignal { get; set;}

	[SerializeField]
	private GameObject m_mask;

	public SpaCategory m_CurCategory;
	public GameObject m_Plant;


	[SerializeField]
	private Vector3 m_ShowOffset = new Vector3(0f,0f,0f);

	private Vector3 m_HidePos;
	private Vector3 m_ShowPos;

	private float m_ShowDistance;

	private bool m_IsMoving;

	public GameSpaNozzleItemView nozzle;

	private Coroutine m_SwitchPlantCoroutine;



	protected override void Awake()
	{
		base.Awake();

		m_HidePos = transform.localPosition;
		m_ShowPos = m_HidePos + m_ShowOffset;
		// A slide covering the whole offset takes 0.3 seconds, and shorter slides take less time
		// in proportion.
		m_ShowDistance = m_ShowOffset.magnitude;
	}


	protected override void AddListeners()
	{
		base.AddListeners();
		m_CategorySignal.AddListener(OnCategoryClick);
	}

	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		m_CategorySignal.RemoveListener(OnCategoryClick);
	}


	public void OnCategoryClick(SpaCategory category)
	{
		// Clicking the current category again does nothing.
		if (category == m_CurCategory)
			return;

		m_CurCategory = category;

		// Only the outer coroutine is stopped. A MoveTo it started keeps running until it
		// finishes, which is why SwitchPlant first waits on m_IsMoving.
		if (m_SwitchPlantCoroutine != null)
		{
			StopCoroutine(m_SwitchPlantCoroutine);
			m_SwitchPlantCoroutine = null;
		}

		m_SwitchPlantCoroutine = StartCoroutine(SwitchPlant(category.GetPlantName()));
	}

	IEnumerator SwitchPlant(string plantName)
	{

		while (m_IsMoving)
		{
			yield return new WaitForEndOfFrame();
		}
		m_mask.gameObject.SetActive (true);
		yield return StartCoroutine(MoveTo(m_HidePos));

		if (m_Plant != null)
		{
			Destroy(m_Plant);
			m_Plant = null;
		}

		// With an empty name the panel slides back in with no plant.
		if (!string.IsNullOrEmpty(plantName))
		{
			m_Plant = ZenmeNia.TallenorLoad.Instantiate(plantName, transform, ZenmeNia.TallenorLoad.TransStayOption.Non);

		}


		yield return StartCoroutine(MoveTo(m_ShowPos));
		m_SwitchPlantCoroutine = null;
		m_mask.gameObject.SetActive (false);
	}


	/// <summary>
	/// Waits for any slide in progress, then tweens to pos. For example, a 0.5 distance with a show
	/// distance of 1 takes 0.3 * 0.5 / 1 = 0.15 seconds.
	/// </summary>
	IEnumerator MoveTo(Vector3 pos)
	{
		while (m_IsMoving)
		{
			yield return new WaitForEndOfFrame();
		}

		m_IsMoving = true;
		float moveTime = 0.3f * Vector3.Distance(transform.localPosition, pos) / m_ShowDistance;
		LeanTween.moveLocal(gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(moveTime);
		m_IsMoving = false;
	}


	/// <summary>
	/// Slides the panel out and leaves the mask on, since nothing here turns it off again.
	/// </summary>
	public void Hide()
	{
		m_mask.gameObject.SetActive (true);
		StartCoroutine(MoveTo(m_HidePos));
	}



}
