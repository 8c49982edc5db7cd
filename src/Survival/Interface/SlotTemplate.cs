using System;
using UnityEngine;
using UnityEngine.UI;

namespace Survival
{
	namespace Interface
	{
		/// <summary>
		/// Inventory slot view: shows either an item count or a durability bar, never both, plus
		/// icon and equipped marker. Every child reference is optional and skipped when unassigned.
		/// </summary>
		public class SlotTemplate : MonoBehaviour
		{
			public Image imgIcon;						// прикрепить Image дочерний объект со спрайтом предмета
			public Image imgCount;						// прикрепить Image дочерний объекта со значением кол-во предметов
			public Text textCount;						// прикрепить Text дочерний объекта со значением кол-во предметов
			public Slider sliderDurability;				// прикрепить Slider дочерний объект со значением прочности предмета
			public Image sliderDurabilityFill;			// прикрепить Image дочерний объект полоски прочности предмета
			public GameObject IsEqiped;					// прикрепить GameObject дочерний объект со значением что предмет экипирован

            public Button _thisBtn;						// I - кеш компонент Button
			public Toggle _thisToogle;					// I - кеш компонент Toggle

            public virtual void Show()
            {
                this.gameObject.SetActive(true);
            }

            public virtual void Hide()
            {
                this.gameObject.SetActive(false);
            }

            // установить - можно ли активировать кнопку
            public void SetBtnInteractable(bool value)
            {
				// Lazily fills the cache from this object's Button on first use; if none is
				// attached the call does nothing.
				if ( this._thisBtn == null && this != null ) this._thisBtn = this.GetComponent<UnityEngine.UI.Button>();	// refreshCashe
				if ( this._thisBtn != null ) this._thisBtn.interactable = value;
			}
			public void SetToogleInteractable(bool value)
			{
				// Same lazy cache for the Toggle; shared with SetToogleIsOn.
				if ( this._thisToogle == null && this != null ) this._thisToogle = this.GetComponent<UnityEngine.UI.Toggle>();	// refreshCashe
				if ( this._thisToogle != null ) this._thisToogle.interactable = value;
			}
			public void SetToogleIsOn(bool value)
			{
				if ( this._thisToogle == null && this != null ) this._thisToogle = this.GetComponent<UnityEngine.UI.Toggle>();	// refreshCashe
				if ( this._thisToogle != null ) this._thisToogle.isOn = value;
			}

			// показываем иконку
			public void SetIconEnable(bool value)
			{
				if ( this.imgIcon != null )
				{
					// A disabled icon is tinted gray rather than hidden, so the item stays
					// recognisable.
					this.imgIcon.color = value ? Color.white : Color.gray;				// изменить цвет иконки
				}
			
			}
			// устанавливаем иконку
			public void SetSprite(Sprite spriteLoad)
			{
				// A null sprite leaves the current icon and its visibility untouched.
				if ( spriteLoad && this.imgIcon != null )
				{
					if ( this.imgIcon.sprite == null || this.imgIcon.sprite.Equals ( spriteLoad ) == false )
					{
						this.imgIcon.sprite = spriteLoad;																				// присваиваем иконку
					}
					this.imgIcon.gameObject.SetActive(true);																			// показываем иконку
				}
			}

			// установить значение durability
			// вызывает обновление UI
			public void SetDurability(float curValue, float maxValue)
			{
				// Switching to durability hides the count, since the two share the slot.
				this.SetCount(false);						// скрыть отображение кол-во
				this.SetDurability(true);					// показать отображение прочность в процентах

				// maxValue of zero gives infinity or NaN here. Example: 30 of 120 gives 0.25, a
				// mostly red bar.
				float percentHp = curValue / maxValue;

				if ( this.sliderDurability != null )
				{
					this.sliderDurability.value = percentHp;
				}
				if ( this.sliderDurabilityFill != null )
				{
					this.sliderDurabilityFill.color = Color.Lerp( Color.red, Color.green , percentHp);			// изменить цвет полоски Fill от красного к зѐленому
				}
			}

			// скрыть/показать отображение прочности в процентах
			public void SetDurability(bool value)
			{
				if ( this.sliderDurability )
				{
					this.sliderDurability.gameObject.SetActive(value);
				}
			}

			// установить значение кол-во
			// вызывает обновление UI
			public void SetCount(int count)
			{
				// Switching to count hides durability, mirroring SetDurability.
				this.SetDurability(false);					// скрываем отображение прочность в процентах
				this.SetCount(true);						// показать отображение кол-во

				if ( this.textCount != null )
				{
					this.textCount.text = count.ToString();
				}
			}

			// скрыть/показать отображение кол-во
			public void SetCount(bool value)
			{
				if ( this.imgCount != null )
				{
					this.imgCount.gameObject.SetActive(value);
				}
			}

			// показываем/скрываем в слоте что предмет экипирован
			public void SetIsEqiped(bool value)
			{
				if ( this.IsEqiped != null )
				{
					this.IsEqiped.SetActive(value);
				}
			}


			// сбросить слот для нового показа информации
			public virtual void HideIcon()
			{
				// Resets everything a previous item may have shown before the slot is reused.
				if ( this.imgIcon != null )
				{
					this.imgIcon.gameObject.SetActive(false);
				}
				this.SetCount(false);
				this.SetDurability(false);
				this.SetIsEqiped(false);
			}
		}
	
	}
}
