/// <summary>
/// Drives one UI item slot for equipment, shop, drop-info or potion screens, with the mode set by
/// itemInSceneType. refreshImage resolves the item and its sprite. Hover or gamepad selection opens
/// a detail tooltip that is placed next to the slot. Slots can be dragged onto the canvas and
/// dropped, and validateAction sends the item to the equipment, shop or potion panel. Each frame
/// LateUpdate polls the keyboard and gamepad and reuses the pointer enter and exit handlers. Drag
/// state is shared through the static EquipmentMain.draggedItem and ShopMain.draggedItem, which
/// OnBeginDrag sets and OnEndDrag clears.
/// </summary>
public class ItemObject : SelectableObject, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler {

  public UnityEngine.GameObject itemImage;
  public UnityEngine.GameObject container;
  public UnityEngine.GameObject selector;
  public UnityEngine.GameObject enchantedStar;
  public UnityEngine.GameObject itemDetailContainer;
  public ItemDetail itemDetail;
  public UnityEngine.GameObject numberContainer;
  public UnityEngine.UI.Text numberLabel;
  public UnityEngine.GameObject numberContainerForDrop;
  public UnityEngine.UI.Text numberLabelForDrop;

  /// <summary>
  /// Inventory entry for the slot. When present, its itemId wins over item.item_id in refreshImage.
  /// Its number drives the stack label and the quantity passed when selling.
  /// </summary>
  public ItemInventory itemI;
  /// <summary>
  /// refreshImage reassigns this to the result of GameModel.Instance.getItem for the resolved id.
  /// </summary>
  public Item item { get; set; }
  public ItemInScene itemInSceneType;
  /// <summary>
  /// loadItem clears this flag. LateUpdate keeps calling refreshImage while it is false.
  /// </summary>
  public bool refreshed;
  public bool isItemInShop;
  public bool isDragging;
  /// <summary>
  /// initialPosition is captured at drag start. OnEndDrag uses it with initialParent to put the
  /// slot back when no linkedList owns it; this class only reads initialParent.
  /// </summary>
  public UnityEngine.Vector3 initialPosition;
  public UnityEngine.Transform initialParent;
  private UnityEngine.GameObject linkedGameObject;
  /// <summary>
  /// When true, showToolTip drops the computed placement and uses a fixed offset of 30 up and 30
  /// right of the slot.
  /// </summary>
  public bool notInOverlay;

	public int column = 0;
	public int line = 0;

	/// <summary>
	/// Mirrors the gamepad X button while the slot is selected. While X is held, hide() returns
	/// early so the tooltip stays up.
	/// </summary>
	private bool isInfoPressed = false;

  /// <summary>
  /// Equipment-screen slots are enlarged: EQUIP on mobile to 1.7, other EQUIP and UNEQUIP slots to
  /// 1.25. Every other slot stays at 1, and the inner image is always reset to 1.
  /// </summary>
  public void Start () {
    gameObject.transform.localScale = new UnityEngine.Vector3(1.0f,1.0f,1.0f);

    if(itemInSceneType == ItemInScene.UNEQUIP || itemInSceneType == ItemInScene.EQUIP) {
			if(DevUtils.isMobile() && itemInSceneType == ItemInScene.EQUIP) {
				gameObject.transform.localScale = new UnityEngine.Vector3(1.7f,1.7f,1.0f);;
			} else {
				gameObject.transform.localScale = new UnityEngine.Vector3(1.25f,1.25f,1.0f);;
			}
    } 
  	itemImage.transform.localScale = new UnityEngine.Vector3(1,1,1);
	}
	
	public void Update () {

	}

	public void LateUpdate() {
      // Runs the base A-button validation and highlight toggling before the item-specific handling
      // below.
      base.LateUpdate();
      if (!refreshed) {
        refreshImage();
      }
			// A potion slot shows its selector only when its item is the one PotionsPanel will
			// use. The base highlight that was just set is switched off again so only the selector
			// shows.
			if (itemInSceneType == ItemInScene.POTIONS
					&& item == ((PotionsPanel) linkedList).getPotionToUse()) {
				selector.SetActive(true);
        elementToDisplayIfSelected1.gameObject.SetActive(false);
			} else if(selector != null) {
				selector.SetActive(false);
			}
			
			// While the tooltip is open, holding either Shift opens the comparison with the
			// equipped item; releasing Shift closes it.
			if(itemDetailContainer.activeInHierarchy && gameObject.activeInHierarchy) {
				if(UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift)
						|| UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift)) {
					ShowComparison();
				}
				if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightShift)
						|| UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftShift)) {
					HideComparisonToolTip();
				}
			}
			// Gamepad navigation: the selected slot opens its tooltip by itself and any other slot
			// closes it. All of this is skipped while a popup with focus is open.
			if(DevUtils.hasAGamePad() && gameObject.activeInHierarchy) {
				if(RaycastDetector.isAnyPopupWithFocusOpened(gameObject)) {
					return;
				}
				if(isSelected) {
					if(!itemDetailContainer.activeInHierarchy) {
						showToolTip();
					}
					// base.LateUpdate has already run validateAction for this same A press. This
					// then moves the shop's grid at index 1 back with selectPrevious(1) and
					// schedules its reloadNumberOfElements 0.1 s later.
					if(PlayerBindings.Instance.bindings.A.WasPressed) {
						OnPointerExit(null);
						PlayerModel.Instance.shopMain.selectableGridList[1].selectPrevious(1);
						PlayerModel.Instance.shopMain.selectableGridList[1].Invoke("reloadNumberOfElements",0.1f);
					} 
					isInfoPressed = PlayerBindings.Instance.bindings.X.IsPressed;
					// Y toggles the tooltip through the same handlers the pointer uses.
					if(PlayerBindings.Instance.bindings.Y.WasPressed) {
						if(itemDetailContainer.activeSelf) {
              UnityEngine.Debug.Log("hide");
							OnPointerExit(null);
						} else {
              UnityEngine.Debug.Log("show");
							OnPointerEnter(null);
						}
					}
				} else {
					OnPointerExit(null);
				}
			}
			// With the tooltip open, holding Y shows the comparison and releasing Y hides it,
			// mirroring the Shift handling above.
			if(DevUtils.hasAGamePad()
					&& itemDetailContainer.activeInHierarchy && gameObject.activeInHierarchy) {
				if(PlayerBindings.Instance.bindings.Y.IsPressed) {
						ShowComparison();
				}
				if(PlayerBindings.Instance.bindings.Y.WasReleased) {
					HideComparisonToolTip();
				}
			}

	}
	/// <summary>
	/// Clears refreshed so refreshImage rebuilds the slot right away for the new item.
	/// </summary>
	public void loadItem(Item item) {
		gameObject.name = item.name;
    this.item = item;
    refreshed = false;
    refreshImage();
	}

	/// <summary>
	/// Returns when the tooltip is already active, so repeated enter events don't move it.
	/// </summary>
	public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData) {
		if(itemDetailContainer.activeSelf) {
			return;
		}
		showToolTip();
	}
	
	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData) {
		hide();
	}

	/// <summary>
	/// Guards run in order: an open help modal or info container, a drag in progress, then an
	/// already visible tooltip, which blocks every type except POTIONS. Potions use the fight
	/// panel's shared detail. On mobile, equipment and shop slots use one global detail panel.
	/// Other cases position this slot's own container.
	/// </summary>
	public void showToolTip() {
		if(!itemImage.GetComponent<UnityEngine.UI.Image>().canvasRenderer) {
			UnityEngine.Debug.Log("hover but not visible");
		}
		if(DevUtils.hasAnyHelpModalOpen()
				|| RaycastDetector.hasAnyInfoContainerOpen(null)) {
			UnityEngine.Debug.Log("There is an help window or info container over this object");
			return;
		}
		if(isDragging || EquipmentMain.draggedItem != null) {
			return;
		}
		if(this.itemDetailContainer.activeInHierarchy
				|| itemDetail.gameObject.activeInHierarchy) {
			if(this.itemInSceneType != ItemInScene.POTIONS) {
				return;
			}
		}
		// Hover frame sprite; hide() puts back the plain one.
		container.GetComponent<UnityEngine.UI.Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/item_container_hover");
			
			
		if(this.itemInSceneType == ItemInScene.POTIONS) {
			itemDetailContainer.SetActive(false);
			
			FightModel.Instance.fightMain.potionsPanel.itemDetail.loadForItem(item,this.itemInSceneType,this);
			FightModel.Instance.fightMain.potionsPanel.itemDetail.gameObject.SetActive(true);
			UnityEngine.Debug.Log("potion detail enabled");
			return;
		}

		if(DevUtils.isMobile()) {
			if(itemInSceneType == ItemInScene.EQUIP || itemInSceneType == ItemInScene.UNEQUIP) {
				itemDetailContainer.SetActive(false);
				PlayerModel.Instance.equipmentMain.inventoryContainer.mobileGlobalItemDetail.loadForItem(item, itemInSceneType, this);
				PlayerModel.Instance.equipmentMain.inventoryContainer.mobileGlobalItemDetail.gameObject.SetActive(true);
				return;
			}
		}
		if(DevUtils.isMobile()) {
			if (itemInSceneType == ItemInScene.SHOP_BUY
					|| itemInSceneType == ItemInScene.SHOP_SELL) {
				itemDetailContainer.SetActive(false);
				PlayerModel.Instance.shopMain.inventoryContainer.mobileGlobalItemDetail.loadForItem(item,itemInSceneType, this);
				PlayerModel.Instance.shopMain.inventoryContainer.mobileGlobalItemDetail.gameObject.SetActive(true);
				return;
			}
		}
		
		itemDetail.loadForItem(item,itemInSceneType, this);
		// Other tooltips are closed after this one's content is loaded and before this container
		// is activated.
		DevUtils.closeAllTooltips();
		if(itemInSceneType == ItemInScene.DROP_INFO) {
			itemDetailContainer.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			itemDetailContainer.transform.localPosition = new UnityEngine.Vector3(-175, 190, 0);
			itemDetailContainer.SetActive(true);
			return;
		}
		
		// SetParent appends the container as the last child of the object named Canvas, so it is
		// drawn after that canvas's other children. Its position is then set in world space from
		// the slot.
		itemDetailContainer.transform.SetParent(UnityEngine.GameObject.Find("Canvas").transform);
		itemDetailContainer.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 1f);
		itemDetailContainer.transform.position = transform.position;
		float x = 0;
		float y = 0;
		float screenRateX = ScreenUtil.getScreenRateX();
		float screenRateY = ScreenUtil.getScreenRateY();
		// SHOP_BUY and DROP_INFO use a fixed offset. For the rest the default is (-22, -35),
		// flipped by the mouse position. Example with screenRateX 1 and mouse x 700: 700 + 350 >
		// 1024, so x becomes -230.
		if(itemInSceneType == ItemInScene.SHOP_BUY || itemInSceneType == ItemInScene.DROP_INFO) {
				x = -225;
				y = 157;
			} else {
				x = -22;
				y = -35;
				if(!DevUtils.hasAGamePad()) {
					if(UnityEngine.Input.mousePosition.x + 350 * screenRateX > 1024 * screenRateX) {
						x = -230;
					}
					// Example with screenRateY 1 and mouse y 200: 200 + 150 < 384, so y becomes
					// 155 and the tooltip is raised above the slot.
					if(UnityEngine.Input.mousePosition.y + 150 * screenRateY < 384 * screenRateY) {
						y = 155;
					}
				}
				if(column >= 6) {
					x = -230;
				}
				if(line >= 6) {
					y = 155f;
				}
		}

		// Offsets are scaled by the screen rates before being added to the slot's world position.
		if(!DevUtils.isConsole()) {
			x *= screenRateX;
			y *= screenRateY;
			UnityEngine.Vector3 newPosition = new UnityEngine.Vector3(transform.position.x + x, transform.position.y + y, 0);
			itemDetailContainer.GetComponent<UnityEngine.RectTransform>().position = newPosition;
		} else {
			//Full Screen On PS4 Fix for console items that are back in global view
			x *= UnityEngine.Camera.main.orthographicSize / 245;
			y *= UnityEngine.Camera.main.orthographicSize / 245;
			x *= screenRateX;
			y *= screenRateY;
			var rectTransform = itemDetailContainer.GetComponent<UnityEngine.RectTransform>();
			UnityEngine.Vector3 newPosition = new UnityEngine.Vector3(transform.position.x + x, transform.position.y + y, 0);
			rectTransform.position = newPosition;
			UnityEngine.Vector3 newPosition2 = new UnityEngine.Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);
			rectTransform.localPosition = newPosition2;
		}
		if(notInOverlay) {
			itemDetailContainer.transform.position = new UnityEngine.Vector2(transform.position.x + 30, transform.position.y + 30);
		}
		itemDetailContainer.SetActive(true);
	}

	/// <summary>
	/// The tooltip is kept while X is held, while an UNEQUIP slot is showing a comparison, and on
	/// mobile during a drag. Otherwise the plain frame is restored and both the local and the
	/// mobile global details are closed.
	/// </summary>
	public void hide() {
		if(isInfoPressed) {
			return;
		}
    if(itemInSceneType == ItemInScene.UNEQUIP
        && displayingTooltipForComparison) {
      return;
    }
    if(DevUtils.isMobile()
        && isDragging) {
      return;
    }
    
    container.GetComponent<UnityEngine.UI.Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/item_container");
    if(itemDetailContainer != null) {
      itemDetailContainer.SetActive(false);
    }


		if(DevUtils.isMobile()) {
			if(itemInSceneType == ItemInScene.EQUIP || itemInSceneType == ItemInScene.UNEQUIP) {
				PlayerModel.Instance.equipmentMain.inventoryContainer.mobileGlobalItemDetail.gameObject.SetActive(false);
			}
		}
		if(DevUtils.isMobile()) {
			if (itemInSceneType == ItemInScene.SHOP_BUY || itemInSceneType == ItemInScene.SHOP_SELL) {
				PlayerModel.Instance.shopMain.inventoryContainer.mobileGlobalItemDetail.gameObject.SetActive(false);
			}
		}
	}
  
	/// <summary>
	/// For potions, clicking the potion already in use clears every selection; otherwise the panel
	/// is cleared and this potion is chosen. After OnMouseUp(true), potion slots are marked
	/// selected again.
	/// </summary>
	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
		if(itemInSceneType == ItemInScene.DROP_INFO) {
			return;
		}
			
		if(itemInSceneType == ItemInScene.POTIONS) {
			UnityEngine.Debug.Log("select potion");
			PotionsPanel potionsPanel = (PotionsPanel) linkedList;
			if(potionsPanel.isThePotionUsed(item)) {
				isSelected = false;
				potionsPanel.unselectAll();
			} else {
				potionsPanel.unselectAll();
				isSelected = true;
				potionsPanel.selectPotion(item);
			}
		}
    OnMouseUp(true);
    if(itemInSceneType == ItemInScene.POTIONS) {
			isSelected = true;
		}
  }
  
  public void OnMouseUp() {
  }
  
  /// <summary>
  /// Drop-info slots ignore double clicks. Other slots close the tooltip, then run their action.
  /// </summary>
  public override void OnDoubleClick() {
    if(itemInSceneType == ItemInScene.DROP_INFO) {
      return;
    }
    OnPointerExit(null);
    validateAction();
  }

	/// <summary>
	/// Any object left from an earlier drag is destroyed first. EQUIP also stores the item in
	/// EquipmentMain.selectedItem. DROP_INFO and POTIONS return without marking a drag. Every
	/// draggable type ends with EquipmentMain.draggedItem pointing at this slot, shop drags
	/// included.
	/// </summary>
	public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		if(EquipmentMain.draggedItem != null) {
			EquipmentMain.draggedItem.SetActive(false);
			UnityEngine.Object.Destroy(EquipmentMain.draggedItem);
			EquipmentMain.draggedItem = null;
		}
		if (itemInSceneType == ItemInScene.EQUIP) {
			EquipmentMain.selectedItem = item;
			EquipmentMain.draggedItem = gameObject;
		} else if (itemInSceneType == ItemInScene.UNEQUIP) {
			EquipmentMain.draggedItem = gameObject;
		} else if (itemInSceneType == ItemInScene.SHOP_BUY) {
			ShopMain.draggedItem = gameObject;
		} else if (itemInSceneType == ItemInScene.SHOP_SELL) {
			ShopMain.draggedItem = gameObject;
		} else if(itemInSceneType == ItemInScene.DROP_INFO) {
			return;
		} else if(itemInSceneType == ItemInScene.POTIONS) {
			return;
		}
		gameObject.tag = "DraggedItem";
		isDragging = true;
		itemDetailContainer.SetActive(false);
		initialPosition = transform.position;
		// Lets raycasts pass through the dragged slot to the drop target beneath it.
		GetComponent<UnityEngine.CanvasGroup>().blocksRaycasts = false;
		gameObject.transform.SetParent(UnityEngine.GameObject.Find("Canvas").transform);
		EquipmentMain.draggedItem = gameObject;
		transform.position = UnityEngine.Input.mousePosition;
	}
	
	public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		if(itemInSceneType == ItemInScene.DROP_INFO || itemInSceneType == ItemInScene.POTIONS) {
			return;	
		}
    transform.position = UnityEngine.Input.mousePosition;
	}
	
	/// <summary>
	/// Returns when neither drag marker is set, for example after a DROP_INFO or POTIONS begin-drag
	/// that returned early. The slot is hidden and both markers are cleared before the list reload
	/// or the restore.
	/// </summary>
	public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		if(EquipmentMain.draggedItem == null
				&& ShopMain.draggedItem == null) {
			return;
		}
		gameObject.SetActive(false);
		isDragging = false;
		GetComponent<UnityEngine.CanvasGroup>().blocksRaycasts = true;
		EquipmentMain.draggedItem = null;
		ShopMain.draggedItem = null;
		// When a list owns the slot, it rebuilds from data and the hidden slot is destroyed.
		if(this.linkedList != null) {
			UnityEngine.Debug.Log("refresh inventory");
			linkedList.reload();
			UnityEngine.Object.Destroy(gameObject);
		} else {
			UnityEngine.Debug.Log("linked list not defined");
			// Without an owning list the slot goes back to its recorded parent and position and is
			// shown again.
			if(initialParent != null) {
				transform.SetParent(initialParent);
			} else {
				UnityEngine.Debug.LogError("initial parent not defined ! ");	
			}
			transform.position = initialPosition;
			gameObject.SetActive(true);
		}
		// After a bought item's drag both shop lists are refreshed.
		if(itemInSceneType == ItemInScene.SHOP_BUY) {
			PlayerModel.Instance.shopMain.refreshItemsToSellWithDelay();
      PlayerModel.Instance.shopMain.refreshInventory();
		}
	}

	/// <summary>
	/// refreshed is set first, so LateUpdate won't call this again even if the rest throws.
	/// </summary>
	public void refreshImage() {
    refreshed = true;
    // Example: itemI.itemId 12 with item.item_id 7 loads item 12. With both itemI and item null
    // the id stays 0 and the slot is deactivated below.
    int itemId = 0;
    if(itemI != null) {
      itemId = itemI.itemId;
    } else   if(item != null) {
      itemId = item.item_id;
    }
    if(item != null) {
      gameObject.name = item.name;
    }
    if(itemId != 0 && itemImage != null) {
      item = GameModel.Instance.getItem(itemId);
      if(itemInSceneType == ItemInScene.SHOP_BUY) {
        UnityEngine.Debug.Log("reload image " + gameObject.name + " for item = " + item.name);
      }
      UnityEngine.Sprite sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(item.getSpriteName());
      if(itemImage.GetComponent<UnityEngine.UI.Image>() != null) {
        if(sprite != null) {
          itemImage.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        } else {
          itemImage.GetComponent<UnityEngine.UI.Image>().sprite = null;
          UnityEngine.Debug.Log("Error : image not found : '" + item.getSpriteName() + "'");
        }
      } else {
        UnityEngine.Debug.LogError("component image not found on ItemObject !!! GO FIX IT");
      }
      if(numberContainer != null) {
        // The count label only shows for stacks above one: number 3 shows "3", number 1 hides it.
        if(itemI != null && itemI.number > 1) {
          numberContainer.SetActive(true);
          numberLabel.text = (itemI.number + "");
        } else {
          numberContainer.SetActive(false);
        }
      }
			if(this.enchantedStar != null) {
				if(item.isEnchanted) {
					this.enchantedStar.SetActive(true);
				} else {
					this.enchantedStar.SetActive(false);
				}
			}
    } else {
      gameObject.SetActive(false);
    }
    // Without a gamepad, each refresh clears the selection.
    if(!DevUtils.hasAGamePad()) {
      this.isSelected = false;
    }
  }

  /// <summary>
  /// Invoke calls showLinkedGameObject by name after the delay. A second call before it fires
  /// replaces the target, so both scheduled calls show the latest object.
  /// </summary>
  public void showGameObjectAfterDelay(UnityEngine.GameObject go, float delay) {
    linkedGameObject = go;
    Invoke("showLinkedGameObject",delay);
  }

  public void showLinkedGameObject() {
    linkedGameObject.SetActive(true);
  }

  /// <summary>
  /// EQUIP items of type 1 go to usePotion. Other EQUIP items are stored as
  /// EquipmentMain.selectedItem and equipped to their place. SHOP_SELL passes the whole stack count
  /// from itemI.
  /// </summary>
  public override void validateAction() {
    UnityEngine.Debug.Log("validateAction with itemInSceneType : "  + itemInSceneType);
    if (itemInSceneType == ItemInScene.EQUIP) {
      if(item.type == 1) {
        PlayerModel.Instance.equipmentMain.usePotion(item);
      } else {
        EquipmentMain.selectedItem = item;
        PlayerModel.Instance.equipmentMain.equip(item.place);
      }
    } else if (itemInSceneType == ItemInScene.UNEQUIP) {
      EquipmentMain.selectedItem = item;
      // customPlace is filled from item.place only while it is UNDEFINED, so the first value
      // sticks for later calls.
      if(customPlace == Place.UNDEFINED) {
        customPlace = item.place;
      }
      PlayerModel.Instance.equipmentMain.unequip(customPlace);
    } else if (itemInSceneType == ItemInScene.SHOP_BUY) {
      PlayerModel.Instance.shopMain.buySelectedItem(item);
    } else if (itemInSceneType == ItemInScene.SHOP_SELL) {
      PlayerModel.Instance.shopMain.confirmBeforeSellingItem(item,itemI.number);
    } else if (itemInSceneType == ItemInScene.POTIONS) {
      PotionsPanel potionsPanel = (PotionsPanel) linkedList;
      potionsPanel.usePotion(item);
    } else {
      UnityEngine.Debug.Log("not managed");
    }
  }

	public Place customPlace = Place.UNDEFINED;

	/// <summary>
	/// Set when another slot's ShowComparison opens this tooltip. hide() keeps UNEQUIP tooltips
	/// open while it is true, and only HideComparisonToolTip clears it.
	/// </summary>
	private bool displayingTooltipForComparison = false;
	private bool comparisonDisplayed = false;
	public ItemListInterface linkedList;

	/// <summary>
	/// Runs every frame while Shift or Y is held. It only acts for type 2 items in EQUIP slots
	/// whose tooltip is open. Each equipped slot at the same place then opens its own tooltip.
	/// </summary>
	public void ShowComparison() {
		if(!this.itemDetailContainer.activeInHierarchy) {
			UnityEngine.Debug.Log("Can't compare an item if the tooltip is not active");
			return;
		}
		if(item.type != 2) {
			UnityEngine.Debug.Log("Can't compare a non equipement item");
			return;
		}
		if(this.itemInSceneType != ItemInScene.EQUIP) {
			UnityEngine.Debug.Log("Can't compare an item if he's not in the inventory");
			return;
		}
		ItemObject itemObjectEquipped = null;
		ItemOnChar itemOnChar = null;
		itemOnChar = EquipmentMain.selectedWarrior.GetItemAtPlace(this.item.place);
		// An itemId of 0 at that place means nothing is equipped there to compare against.
		if(itemOnChar.itemId != 0) {
			foreach(ItemObjectOnChar itemObjectOnChar in EquipmentMain.itemObjectOnCharList) {
				if(itemObjectOnChar.place == this.item.place) {
					itemObjectEquipped = itemObjectOnChar.itemObject.GetComponent<ItemObject>();
					if(itemObjectEquipped != null) {
						itemObjectEquipped.DisplayComparisonToolTip(itemDetailContainer.transform.position);
					}
				}
			}
		} else {
			UnityEngine.Debug.Log("There is no similar item equipped");
			return;
		}
	}

	/// <summary>
	/// Uses the same placement as showToolTip's default branch, with fixed offsets -22 and -35 and
	/// no mouse or grid flipping.
	/// </summary>
	public void DisplayComparisonToolTip(UnityEngine.Vector2 positionTT) {

		displayingTooltipForComparison = true;
		container.GetComponent<UnityEngine.UI.Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/item_container_hover");
		itemDetailContainer.SetActive(true);
		itemDetail.loadForItem(item, this.itemInSceneType, this);
		itemDetailContainer.transform.SetParent(UnityEngine.GameObject.Find("Canvas").transform);
		itemDetailContainer.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 1f);
		itemDetailContainer.transform.position = transform.position;
		float x = -22;
		float y = -35;
		float screenRateX = ScreenUtil.getScreenRateX();
		float screenRateY = ScreenUtil.getScreenRateY();
		if(!DevUtils.isConsole()) {
			x *= screenRateX;
			y *= screenRateY;
			UnityEngine.Vector3 newPosition = new UnityEngine.Vector3(transform.position.x + x, transform.position.y + y, 0);
			itemDetailContainer.GetComponent<UnityEngine.RectTransform>().position = newPosition;
		} else {
			//Full Screen On PS4 Fix for console items that are back in global view
			x *= UnityEngine.Camera.main.orthographicSize / 245;
			y *= UnityEngine.Camera.main.orthographicSize / 245;
			x *= screenRateX;
			y *= screenRateY;
			var rectTransform = itemDetailContainer.GetComponent<UnityEngine.RectTransform>();
			UnityEngine.Vector3 newPosition = new UnityEngine.Vector3(transform.position.x + x, transform.position.y + y, 0);
			rectTransform.position = newPosition;
			UnityEngine.Vector3 newPosition2 = new UnityEngine.Vector3(rectTransform.localPosition.x, rectTransform.localPosition.y, 0);
			rectTransform.localPosition = newPosition2;
		}
		itemDetailContainer.SetActive(true);
	}

	/// <summary>
	/// Only UNEQUIP slots opened for comparison react. Their own LateUpdate calls this when Shift
	/// or Y is released, because their tooltip is open at that moment.
	/// </summary>
	public void HideComparisonToolTip() {
		if(this.itemInSceneType == ItemInScene.UNEQUIP && displayingTooltipForComparison) {
			if(itemDetailContainer != null) {
				itemDetailContainer.SetActive(false);
			}
			displayingTooltipForComparison = false;
		} else { 
			return;
		}
	}
}
