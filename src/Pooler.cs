using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pre-creates amountToPool inactive copies under this object. The pool never grows.
/// </summary>
public class Pooler : MonoBehaviour
{
    public static Pooler SharedInstance; // шаред переменная
    public List<GameObject> pooledObjects; // список заранее созданных объектов пула
    public GameObject objectToPool; // переменная хранящий объект
    public int amountToPool; // переменная начальное хранения объектов

    private void Awake()
    {
        // Set in Awake, but the list is built in Start, so objects are available only after this
        // Start has run. With several Poolers, the last Awake wins.
        SharedInstance = this;
    }

    void Start()
    {
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < amountToPool; i++) // цикл для последовательного спауна
        {
            GameObject obj = Instantiate(objectToPool); // спаун
            obj.SetActive(false); // спаун объекта сначала выключен
            pooledObjects.Add(obj); // добавление в список спаунящегося объекта
            obj.transform.SetParent(transform); // делаем объект дочерним для пула
        }
    }
    public GameObject GetPooledObject() // возвращает свободный объект из пула
    {
        for (int i = 0; i < pooledObjects.Count; i++) // перебираем все объекты пула
        {
            // An object counts as free while inactive. Callers take it by activating it and return
            // it by deactivating it.
            if (!pooledObjects[i].activeInHierarchy)
            { // если объект неактивен, он свободен
                return pooledObjects[i]; // возвращаем свободный объект
            }
        }
        // Callers must handle null when every copy is in use.
        return null; // свободных объектов нет
    }
}
