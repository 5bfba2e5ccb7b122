/*
 * Stores the character catalog as a ScriptableObject asset: each CharacterTree holds alternatives,
 * and each alternative holds an ordered list of Character forms indexed by upgrade or
 * transformation. Lookups index characterTree by characterID, then the alternative list, then the
 * form list, without bounds checks, so an out-of-range index throws. GetStoreCharacterTotalInfo is
 * the exception and returns an empty StoreCharacterInfo on any failure. The god and villain checks
 * read the form at the current upgrade, while the modoIniciante check reads the first form.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterList : ScriptableObject{

    [Header("Lista de personagens BASE")]
    public List<CharacterTree> characterTree = new List<CharacterTree>();
    

    /// <summary>
    /// The flag comes from the form at upgradeIndex, so the result can differ between forms of the
    /// same alternative.
    /// </summary>
    public bool IsCharacterGod(int characterID, int alternativeID, int upgradeIndex)
    {
        Character character = characterTree[characterID].GetCurrentCharacter(alternativeID, upgradeIndex);
  
        return character.godMode;
    }

    public bool IsCharacterVilao(int characterID, int alternativeID, int upgradeIndex)
    {
        Character character = characterTree[characterID].GetCurrentCharacter(alternativeID, upgradeIndex);

        return character.modoVilao;
    }

    public Character GetCharacterGod(int characterID, int alternativeID, int upgradeIndex)
    {
        return characterTree[characterID].GetCurrentCharacter(alternativeID, upgradeIndex);
    }

    

    /// <summary>
    /// Reads form 0 whatever the upgrade, so only the base form's flag decides.
    /// </summary>
    public bool IsCharacterIniciante(int characterID, int alternativeID)
    {
        Character character = characterTree[characterID].GetFirstCharacter(alternativeID);
        return character.modoIniciante;
    }

    public StoreCharacterInfo GetStoreCharacterTotalInfo(int characterID, int alternativeID, int transformationID)
    {
        // Any exception in these lookups, such as an index past the end of a list, is caught and
        // yields a default StoreCharacterInfo.
        try
        {
            Sprite characterFace = characterTree[characterID].characterAlternatives[alternativeID].character[transformationID].characterFace;
            string characterName = characterTree[characterID].characterAlternatives[alternativeID].character[transformationID].characterName;
            string characterPrice =
                characterTree[characterID].characterAlternatives[alternativeID].character[transformationID].characterPrice
                    .ToString();
            bool godMode = characterTree[characterID].characterAlternatives[alternativeID].character[transformationID].godMode;
            bool modoIniciante = characterTree[characterID].characterAlternatives[alternativeID].character[transformationID].modoIniciante;

            return new StoreCharacterInfo(characterFace, characterName, characterPrice, godMode, modoIniciante);
        }
        catch
        {

            return new StoreCharacterInfo();
        }

    }

    public Character GetCurrentCharacter(int characterID, int alternativeID, int transformationID)
    {
        return characterTree[characterID].characterAlternatives[alternativeID].character[transformationID];
    }
}

[System.Serializable]
public class CharacterAlternatives
{
    public string characterName;

    public List<Character> character = new List<Character>();
}

[System.Serializable]
public class CharacterTree
{
    public string characterName;

    public List<CharacterAlternatives> characterAlternatives = new List<CharacterAlternatives>();


    /// <summary>
    /// Returns the last form; with a single form, index 0 and Count-1 are the same, and an empty
    /// list throws either way.
    /// </summary>
    public Character GetLastCharacter(int alternativeID)
    {

        if (characterAlternatives[alternativeID].character.Count == 1)
        {
            return characterAlternatives[alternativeID].character[0];
        }
        else
        {
            return characterAlternatives[alternativeID].character[characterAlternatives[alternativeID].character.Count-1];
        }
    }

    /// <summary>
    /// Returns true while a later form exists. With 3 forms, upgradeIndex 0 and 1 give true and 2
    /// gives false.
    /// </summary>
    public bool CharacterUpgrade(int alternativeID, int upgradeIndex)
    {
        if (upgradeIndex < characterAlternatives[alternativeID].character.Count-1)
            return true;

        return false;
    }

    public Character GetCurrentCharacter(int alternativeID, int upgradeIndex)
    {
        return characterAlternatives[alternativeID].character[upgradeIndex];
    }

    public Character GetFirstCharacter(int alternativeID)
    {
        return characterAlternatives[alternativeID].character[0];
    }

    public string GetFirstCharacterName(int alternativeID)
    {
        return characterAlternatives[alternativeID].character[0].characterName;
    }

    /// <summary>
    /// This overload always reads alternative 0.
    /// </summary>
    public string GetFirstCharacterName()
    {
        return characterAlternatives[0].character[0].characterName;
    }

    /// <summary>
    /// Here characterID is an index within the form list. With more than one form, callers must
    /// pass an index below the last one, because characterID + 1 is read.
    /// </summary>
    public Character GetNextCharacter(int alternativeID,int characterID)
    {
        if(characterAlternatives[alternativeID].character.Count == 1)
        {
            return characterAlternatives[alternativeID].character[0];
        }
        else
        {
            return characterAlternatives[alternativeID].character[characterID + 1];
        }
    }


}
