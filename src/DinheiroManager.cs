using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DinheiroManager : MonoBehaviour
{
    public List<Dinheiro> dinheiroList = new List<Dinheiro>(); //Array com todos os tipos de dinheiro do jogo

    public Dinheiro GetDinheiro(string dinheiroName)
    {
        // First throws when no entry has this name. With duplicate names, the first one wins.
        return dinheiroList.First(x => x.dinheiroName == dinheiroName);
    }

    public Dinheiro GetDinheiro(int dinheiroID)
    {
        return dinheiroList[dinheiroID];
    }

    public void AdicionarDinheiro(string dinheiroName, int value)
    {
        print(dinheiroName);
        dinheiroList.First(x => x.dinheiroName == dinheiroName).Adicionar(value, true);
    }

    /// <summary>
    /// Loads every saved balance and its backup in Awake, before any Start reads them.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < dinheiroList.Count; i++)
        {
            dinheiroList[i].GetDinheiro();
        }
    }
}
