/*
 * Loads the "hero_names" resource into a HeroName when constructed and forwards every random name
 * request to it.
 */
using UnityEngine;

public class HeroNameGenerator {

    private HeroName heroName;

    private HeroNameGenerator() {
        heroName = HeroName.Create("hero_names");
    }

    public static HeroNameGenerator Create() {
        HeroNameGenerator g = new HeroNameGenerator();

        return g;
    }

    public string GetRandomHeroName() {
        return heroName.GetRandomHeroName();
    }
}
