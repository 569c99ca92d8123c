namespace TimeManagerEngine
{
    /// <summary>
    /// The building types a level's objects may be, by their level 1 to 3.
    /// </summary>
    public enum ObjectType
    {
        Obj_House01,
        Obj_House02,
        Obj_House03,
        Obj_Mill01,
        Obj_Mill02,
        Obj_Mill03,
        Obj_Sawmill01,
        Obj_Sawmill02,
        Obj_Sawmill03,
        Obj_Quarry01,
        Obj_Quarry02,
        Obj_Quarry03,
        Obj_Mine01,
        Obj_Mine02,
        Obj_Mine03,
        Obj_FiremanHouse01,
        Obj_FiremanHouse02,
        Obj_FiremanHouse03,
        Obj_WizardHouse01,
        Obj_WizardHouse02,
        Obj_WizardHouse03,
        Obj_HumoristHouse01,
        Obj_HumoristHouse02,
        Obj_HumoristHouse03
    }
}
