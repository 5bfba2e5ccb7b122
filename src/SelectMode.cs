using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class SelectMode {

	public string selectName; //Nome do SelectMode
	public int selectedID; //ID selecionado
	public Button selectButtonNext; //Botao que vai para frente
	public Button selectButtonPrevious; //Botao que volta
	public List<SelectProperties> selectProperties = new List<SelectProperties>();

	[Header("Parte de dinamica")]
	public Image trave; //Trava que contem o nome, e em outros casos os atributos
	public Image background; //Fundo
	public Text modeName; //Nome do SelectMode

	[Header("Controle")]
	[SerializeField] bool pintar;
	[SerializeField] bool renomear;
	[SerializeField] bool trocarFundo;

    /// <summary>
    /// Steps selectedID by one and refreshes the buttons and visuals. Nothing clamps the index, so
    /// only the disabled buttons keep it inside selectProperties.
    /// </summary>
    public string ChangeButtons (bool isNext)
    {
        selectedID += isNext ? 1 : -1;

        // With 3 properties, Next stays enabled only at IDs 0 and 1, so the highest reachable ID
        // is 2.
        selectButtonNext.interactable = (selectedID >= 0) && (selectedID < selectProperties.Count-1) ? true : false;
        // Previous is disabled only at ID 0.
        selectButtonPrevious.interactable = selectedID == 0 ? false : true;

        if(pintar)
        {
             trave.color = selectProperties[selectedID].selectColor;
             modeName.color = selectProperties[selectedID].selectColor;
        }

        if(renomear)
        {
            modeName.text = selectProperties[selectedID].selectName;
        }

        if (trocarFundo)
        {
            background.sprite = selectProperties[selectedID].selectBackground;
        }

        return selectProperties[selectedID].selectName;
    }

    /// <summary>
    /// Same stepping and visuals as ChangeButtons, but returns the new index instead of the name.
    /// </summary>
    public int ChangeButtonsInt(bool isNext)
    {
        selectedID += isNext ? 1 : -1;

        selectButtonNext.interactable = (selectedID >= 0) && (selectedID < selectProperties.Count - 1) ? true : false;
        selectButtonPrevious.interactable = selectedID == 0 ? false : true;

        if (pintar)
        {
            trave.color = selectProperties[selectedID].selectColor;
            modeName.color = selectProperties[selectedID].selectColor;
        }

        if (renomear)
        {
            modeName.text = selectProperties[selectedID].selectName;
        }

        if (trocarFundo)
        {
            background.sprite = selectProperties[selectedID].selectBackground;
        }

        return selectedID;
    }
}

[System.Serializable]
public class SelectProperties {

    public string selectName; //Nome da propriedade atual
    public Color selectColor; //Cor da propriedade atual
    public Sprite selectBackground; //Imagem de fundo da propriedade atual
}
