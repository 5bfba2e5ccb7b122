/*
 * Game-wide settings asset: name, logo, bundle and version strings, info URL, map list, menu
 * background, network app key, the list of character lists and the list of host connection
 * configs. It holds data only, and nothing in it reads or checks these fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfiguracaoLua : ScriptableObject {

    #region Jogo Configuration
    [Header("Configurações básicas do jogo")]
    public string gameName;
    public Sprite gameLogo;
    public string gameBundle;
    public string gameVersion;
    public string gameVersionOp;
    public string gameURLInfo;
    //Maps do game
    public MapList gameMapList;
    //back do menu
    public Sprite gameBackground;

    [Header("Configuração da Network")]
    //appID
    public string gameAppKey;

    [Header("Configuração de propriedades do jogo")]
    //lista de personagens do game
    public List<CharacterList> gameCharacterList = new List<CharacterList>();
    #endregion

    #region Client Configuration
    [Header("Configuração de Conexão")]
    public List<ClientConfig> gameHostConfig = new List<ClientConfig>();
    #endregion
}
