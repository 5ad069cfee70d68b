/*
 * Singleton that keeps a stack of open views. Init maps each ViewIndex name to an existing child
 * of the ViewContent object, and ShowView or GetController load a prefab from Resources when a
 * name has no entry yet. ShowView pushes onto currentViews, HideView deactivates and pops the last
 * one, and HideAllView deactivates every known view and resets the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ViewManager : SingletonMono<ViewManager> {

	public IList<GameObject> currentViews;
	
	private GameObject _viewContent;
	private IList<string> _ViewNameList;

	
	private IDictionary<string, GameObject> _ViewDictionary;

	//----------------------------------


	private void Awake()
	{
		Init();
	}
	
	private void Init ()
	{
		
		currentViews = new List<GameObject>();
		
		// InitViewGameObject
		_viewContent = GameObject.FindGameObjectWithTag("ViewContent");

		// ViewList の 作成
		_ViewNameList = new String[Enum.GetValues(typeof(ViewIndex)).Length];

		_ViewNameList[0] = "TopView";
		_ViewNameList[1] = "StageSelectView";
		_ViewNameList[2] = "LevelSelectView";
		_ViewNameList[3] = "HowtoView";
		_ViewNameList[4] = "ReviewView";
		_ViewNameList[5] = "PopupView";

		_ViewDictionary = new Dictionary<string, GameObject>();

		foreach( string viewName in _ViewNameList ){

			Transform tr = _viewContent.transform.FindChild( viewName );

			// Views absent from the scene are left out of the dictionary and loaded on first use.
			if( tr != null ){
				_ViewDictionary.Add( viewName , tr.gameObject );
			}
		}
		
	}

	public BaseViewController ShowView( ViewIndex vIndex , object parameter = null )
	{
		GameObject targetObject;

		if ( !_ViewDictionary.ContainsKey(_ViewNameList[((int)vIndex)])) {

			// The prefab path is Prefab/View/ plus the name, and the instance is cached so later
			// calls reuse it.
			targetObject = NGUITools.AddChild( _viewContent , Resources.Load( "Prefab/View/" + _ViewNameList[((int)vIndex)] ) as GameObject );

			_ViewDictionary.Add( _ViewNameList[((int)vIndex)] , targetObject );

		} else {

			targetObject = _ViewDictionary[_ViewNameList[((int)vIndex)]];

		}

		BaseViewController ctrl = targetObject.GetComponent<BaseViewController>();

		if (parameter == null) {

			ctrl.Show();

		} else {

			ctrl.Show(parameter);


		}

		// Show runs before the object is activated, and showing the same view twice adds it to the
		// stack twice.
		targetObject.SetActive( true );

		currentViews.Add( targetObject );

		return ctrl;

	}

	public BaseViewController GetController( ViewIndex vIndex  )
	{

		GameObject targetObject;

		if ( !_ViewDictionary.ContainsKey(_ViewNameList[((int)vIndex)])) {
			
			targetObject = NGUITools.AddChild( _viewContent , Resources.Load( "Prefab/View/" + _ViewNameList[((int)vIndex)] ) as GameObject );
			
			_ViewDictionary.Add( _ViewNameList[((int)vIndex)] , targetObject );
			
		} else {
			
			targetObject = _ViewDictionary[_ViewNameList[((int)vIndex)]];
			
		}
		
		return targetObject.GetComponent<BaseViewController>();
	}


	public void HideView()
	{

		// On an empty stack this index becomes -1 and the call throws.
		currentViews[currentViews.Count-1].SetActive(false);

		currentViews.RemoveAt(currentViews.Count-1);
	}

	public void HideAllView()
	{

		foreach (String GOName in _ViewDictionary.Keys) {
			
			_ViewDictionary[GOName].SetActive(false);
			
		}

		for ( int i = 0 ; i < currentViews.Count ; i++ ) {

			currentViews.RemoveAt(i);

		}

		currentViews = null;
		currentViews = new List<GameObject>();

	}


}
