/*
 * Turns a mouse click on this object's collider into a call that passes the button's configured
 * state to the shared GameControl.control instance, so one script serves both start and pause
 * buttons.
 */
using UnityEngine;
///////////////////////
//GameButton.cs  
//Атрибути компонента Button_Collider - для цього компонента слід реалізувати обробник подій, коли гравець робить click на колайдері компонента, а для цього потрібен код.​
//Кнопки гри вирішують декілька задач: переводять гру з одного стану в інший, призупиняють і відновлюють ігровий процес. 
//////////////////////  
public class GameButton : MonoBehaviour {

	/// <summary>
	/// Defaults to StartPlay, so a pause button only behaves as one once this is set to Pause.
	/// </summary>
	public GameButtonState state = GameButtonState.StartPlay;
	//Функція обробник для події, яка відбувається за кліком мишкою на колайдері
	void  OnMouseDown ()
	{
	    //Викликати метод ResiveGameButtonState класу GameControl для обробки події
		GameControl.control.ResiveGameButtonState(state);
	}
}
