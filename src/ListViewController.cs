using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

/// <summary>
/// Component cria o list view vetical(styleVertical = true) e horizontal(styleVertical = false)
/// List view é item que lista outros itens com uma scrool view
/// </summary>
public class ListViewController : MonoBehaviour {
	public GameObject itemPrefab;
	public Scrollbar allScrollbar;
	public Action<int> OnSelectionChanged;
	public RectTransform rectTransformPanelListView;
	List<GameObject> myListItems = new List<GameObject>();	
	
	public bool styleVertical = true, changeOrder;
	
	/// <summary>
	/// Cria os items de lista dentro do list view
	/// </summary>
	/// <param name="countRows">quando o countRows = 0 é usado o tamenho automatico do GrideGroup do list view</param>
	public void AddItems(int countRows){	
		// Clearing first destroys the old items and zeroes the container offsets, so the sizing
		// below measures the unstretched rect.
		ClearItems();
		
        RectTransform itemRect = itemPrefab.GetComponent<RectTransform>();
        RectTransform containerRect = gameObject.GetComponent<RectTransform>();

		if (styleVertical){
	        // Linha de cima vertica
			float containerHeight = itemRect.rect.height * countRows;
	        
	        // Caso o countRows seja indefinido usa o valor predefineido no GridLayoutGroup
	        if (containerHeight == 0){
	            var gridLayout = GetComponent<GridLayoutGroup>();
	            if (gridLayout != null){
	                // Items per row are width / (cellSize.x + spacing.x). With width 400, cell 90
	                // and spacing 10 that gives 4. Eight items then make 2 rows: (100+10)*2 + 100
	                // - 20 = 300. With countRows 0 this gives cellSize.y - 2*spacing.y.
	                containerHeight = (((gridLayout.cellSize.y + gridLayout.spacing.y) * (countRows / ( containerRect.rect.width / (gridLayout.cellSize.x + gridLayout.spacing.x)))) + gridLayout.cellSize.y) - gridLayout.spacing.y * 2;
	            }                
	        }

	        // Determina se o scrool vertical vai aparecer ou não
	        if (containerHeight - containerRect.rect.height < 0){
	            // The content fits, so offsetMax is left as it is and the scrollbar is hidden.
	            containerRect.offsetMax = new Vector2(containerRect.offsetMax.x, containerRect.offsetMax.y);
	            allScrollbar.gameObject.SetActive(false);
	        }
	        else{
	            // The rect grows upward by exactly the overflow. Ten items of height 50 in a
	            // container of 300 set offsetMax.y to 200.
	            containerRect.offsetMax = new Vector2(containerRect.offsetMax.x, (containerHeight - containerRect.rect.height));
	            allScrollbar.gameObject.SetActive(true);
	        }
	        
	        // Criar os items
	        for (int i = 0; i < countRows; i++){
	            // Cria o item
	            GameObject newItem = Instantiate(itemPrefab) as GameObject;
	            // Organiza a "hierarquia" pelo objeto container
	            newItem.name = gameObject.name + " item at (" + i + ")";
	            newItem.transform.SetParent(gameObject.transform);
	            
	            // Determina as caracteristicas do RectTransform do item
	            RectTransform rectTransform = newItem.GetComponent<RectTransform>();
	            float x1 = 0;
	            // Row i spans from -h*(i+1) to -h*i, so rows stack down from the top with no gaps.
	            // With h 50 and i 2 that is -150 to -100. An x of 0 on both edges stretches the
	            // row to the full anchor width.
	            float y1 = -itemRect.rect.height * (i + 1);
	            
	            rectTransform.offsetMin = new Vector2(x1, y1);
	            
	            
	            x1 = 0;
	            y1 = rectTransform.offsetMin.y + itemRect.rect.height;
	            
	            rectTransform.offsetMax = new Vector2(x1, y1);
	            // SetParent keeps world scale by default, so the local scale is reset to 1 after
	            // parenting.
	            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	            
	            // Adciona a função OnItemClicked no onClick do botão porque o botão simula a resposta O onClick do button retorna o index do item**
	            Button newButton = newItem.GetComponent<Button>();
	            // Copy i into a local first. Capturing the loop variable directly would make every
	            // button report countRows.
	            int index = i;
	            newButton.onClick.AddListener(() => OnItemClicked(index));
	            
	            myListItems.Add(newItem);
	        }
	        
	        // Volta a position do scrollbar para o inicio
	        allScrollbar.value = 1;
			// The value is set to 1 again shortly after. Invoke finds the method by name, so
			// renaming ScroolbarPosition silently breaks this call.
			Invoke("ScroolbarPosition", 0.01f);

		}else{
			// Linha de cima Horizontal
			float containerWidth = itemRect.rect.width * countRows;
	        // Determina se o scrool horizontal vai aparecer ou não
	        if (containerWidth - containerRect.rect.width < 0){
	            containerRect.offsetMax = new Vector2(containerRect.offsetMax.x, containerRect.offsetMax.y);
	            allScrollbar.gameObject.SetActive(false);
	        }
	        else{
	            // Horizontal overflow extends offsetMax.x to the right by the excess width.
	            containerRect.offsetMax = new Vector2((containerWidth - containerRect.rect.width), containerRect.offsetMax.y);
	            allScrollbar.gameObject.SetActive(true);
	        }
	        
	        // Criar os items
	        for (int i = 0; i < countRows; i++){
	            // Cria o item
	            GameObject newItem = Instantiate(itemPrefab) as GameObject;
	            // Organiza a "hierarquia" pelo objeto container
	            newItem.name = gameObject.name + " item at (" + i + ")";
	            newItem.transform.SetParent(gameObject.transform);
	            
	            // Determina as caracteristicas do RectTransform do item
	            RectTransform rectTransform = newItem.GetComponent<RectTransform>();
	            
	            
	            int indexItem = i+1;
	            
	            // With container width 400 and item width 100, item 0 spans 100..200 and item 1
	            // spans 0..100, so items run leftward. With changeOrder, offsetMin.x is w*i - 200,
	            // so item 0 spans -200..-100 and items run rightward.
	            float x1 = containerRect.rect.width/2 - itemRect.rect.width * indexItem;                
				float y1 = - containerRect.rect.height/2;

				if (changeOrder){
					indexItem = i;
					x1 = containerRect.rect.width/2 - itemRect.rect.width * indexItem;
					rectTransform.offsetMin = new Vector2(-x1, y1);
					x1 = rectTransform.offsetMin.x + itemRect.rect.width;
				}else{
					rectTransform.offsetMin = new Vector2(x1, y1);
					x1 = rectTransform.offsetMin.x + itemRect.rect.width;
				}
				
				
				// Each item spans the full container height, from -h/2 to +h/2.
				y1 = rectTransform.offsetMin.y + containerRect.rect.height;
				rectTransform.offsetMax = new Vector2(x1, y1);
				
	            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	            
	            // Adciona a função OnItemClicked no onClick do botão porque o botão simula a resposta O onClick do button retorna o index do item**
	            Button newButton = newItem.GetComponent<Button>();
	            int index = i;
	            newButton.onClick.AddListener(() => OnItemClicked(index));
	            
	            myListItems.Add(newItem);
	        }
		}
	}

	/// <summary>
	/// Coloca o valor da posição do dragable igual a 1
	/// </summary>
	void ScroolbarPosition(){
		allScrollbar.value = 1;		
	}

	/// <summary>
	/// Return a lista de itens do list view
	/// </summary>
	public List<GameObject> GetListItems(){
		// Returns the live list, not a copy. AddItems and ClearItems replace it, so a held
		// reference goes stale.
		return  myListItems;
	}

	/// <summary>
	/// return a posição
	/// </summary>
	public void OnItemClicked(int index){
		if (OnSelectionChanged != null){
			OnSelectionChanged(index);
		}
	}

	/// <summary>
	/// Clear este list view
	/// </summary>
	public void ClearItems(){
        // Destroy takes effect at the end of the frame, so the old items still exist during this
        // frame.
        foreach (GameObject item in myListItems)
        {
            Destroy(item);
        }
        RectTransform containerRect = gameObject.GetComponent<RectTransform>();
        containerRect.offsetMax = new Vector2(0, 0);
        containerRect.offsetMin = new Vector2(0, 0);
        myListItems = new List<GameObject>();
	}
}    
