/*
 * Forwards every drag and scroll event it receives to MainScroll, so a child that catches these
 * events still moves the outer scroll view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class FixScrollRect :  MonoBehaviour , IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler {

	/// <summary>
	/// Assigned in the Inspector; every handler uses it without a null check.
	/// </summary>
	public ScrollRect MainScroll;
	public void OnBeginDrag(PointerEventData eventData){

		MainScroll.OnBeginDrag (eventData);
	}

	public void OnDrag(PointerEventData eventData){

		MainScroll.OnDrag (eventData);	
	}
	public void OnEndDrag(PointerEventData eventData){

		MainScroll.OnEndDrag (eventData);
	}
	public void OnScroll(PointerEventData data){

		MainScroll.OnScroll (data);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
