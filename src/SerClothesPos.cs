/*
 * The root of the saved clothes data: for each clothes name, one piece entry per BodyEnum part.
 */
using System.Collections.Generic;

public class SerClothesPos {
    public Dictionary<string, Dictionary<BodyEnum, ClothesPiese>> AllClothesPos;
}
