/*
 * Builds random hero names from word lists deserialized out of a JSON text resource. Create loads
 * the resource into nameDictionary, and GetRandomHeroName then picks one of three name shapes and
 * draws each word uniformly from its list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

public class HeroName {

    /// <summary>
    /// Keys 0 to 5 must all be present and each list must be non-empty. JSON property names such as
    /// "0" deserialize to these int keys.
    /// </summary>
    public Dictionary<int, List<string>> nameDictionary;

    public static HeroName Create(string jsonFilePath) {
        TextAsset txtAsset = Resources.Load(jsonFilePath) as TextAsset;
        HeroName nameObject = JsonConvert.DeserializeObject<HeroName>(txtAsset.text);

        return nameObject;
    }

    public string GetRandomHeroName() {
        var firstNameAdjectives = nameDictionary[0];
        var firstNames = nameDictionary[1];
        var lastNameAdjectives = nameDictionary[2];
        var lastNameAdjective2s = nameDictionary[3];
        var lastNames = nameDictionary[4];
        var nameEndings = nameDictionary[5];

        // The int Range excludes 10, so rolls 0 to 3 (40%) give two words, 4 to 7 (40%) give three
        // words, and 8 or 9 (20%) give a single ending.
        var nameType = UnityEngine.Random.Range(0, 10);
        if (nameType < 4) { //firstNameAdjective + firstName
            return firstNameAdjectives[UnityEngine.Random.Range(0, firstNameAdjectives.Count)]+" "+firstNames[UnityEngine.Random.Range(0, firstNames.Count)];
        }
        if (nameType < 8) { //lastNameAdjective + lastNameAdjective2 + lastName
            return lastNameAdjectives[UnityEngine.Random.Range(0, lastNameAdjectives.Count)] + " " + lastNameAdjective2s[UnityEngine.Random.Range(0, lastNameAdjective2s.Count)] + " " + lastNames[UnityEngine.Random.Range(0, lastNames.Count)];
        }
        else  {
            return nameEndings[UnityEngine.Random.Range(0, nameEndings.Count)];
        }
    }
}
