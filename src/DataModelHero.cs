/*
 * Shows one hero model at a time in a preview and can gray out one skin's material. Every Active
 * and Show method first calls DisAbleAllModel, which turns off both default models and every skin
 * in the nine skin lists and restores any grayed material, then turns one object on. SetGrayHero
 * stores the material it grays in curentMaterial so ReloadShader can later give it back the shader
 * read in Start. ShowTypeHero and SetGrayHero share the same card id cases, so one id picks the
 * same hero's model list and material list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataModelHero : MonoBehaviour {
    /// <summary>
    /// Parent objects that ResetModelHero switches on; DisAbleAllModel does not touch them.
    /// </summary>
    public List<GameObject> listGroupModelHero;
    /// <summary>
    /// Skin lists per hero, indexed by the model id from Config.ConvertIdSkinToIdModel; the
    /// ActiveModel methods always show element 0, so each list needs at least one entry.
    /// </summary>
    public List<GameObject> listModelSkinCaptain;
    public List<GameObject> listModelSkinIron;
    public List<GameObject> listModelSkinFire;
    public List<GameObject> listModelSkinHulk;
    public List<GameObject> listModelSkinWolf;
    public List<GameObject> listModelSkinWonderGirl;
    public List<GameObject> listModelSkinSpriderman;
    public List<GameObject> listModelSkinLoki;
    public List<GameObject> listModelSkinHawk;

    [Header ("MATERIAL")]
    [Space (20f)]
    public List<Material> listMaterialCaptains;
    public List<Material> listMaterialIrons;
    public List<Material> listMaterialFires;
    public List<Material> listMaterialHulks;
    public List<Material> listMaterialWolfs;
    public List<Material> listMaterialWonderGirls;
    public List<Material> listMaterialSpridermans;
    public List<Material> listMaterialLokis;
    public List<Material> listMaterialHawks;
    /// <summary>
    /// Chosen by gender in SetGrayHero; the boy material also supplies normalShader in Start.
    /// </summary>
    public Material materialDefaultBoy;
    public Material materialDefaultGirl;

    [Space (10f)]
    public GameObject defaultBoy;
    public GameObject defaultGirl;

    public RectTransform rectTrans;

    [Space (10f)]
    public Shader grayShader;
    private Shader normalShader;

    /// <summary>
    /// The one material that currently carries grayShader, or null when nothing is gray.
    /// </summary>
    Material curentMaterial;

    /// <summary>
    /// Scratch count reused by each loop in DisAbleAllModel.
    /// </summary>
    int tempInt;

    private void Start ()
    {
        // normalShader stays null until this runs, so graying and restoring before Start would put
        // a null shader back on the material.
        normalShader = materialDefaultBoy.shader;
    }

    private void OnApplicationQuit ()
    {
        // DisAbleAllModel also runs ReloadShader, so a grayed material gets its normal shader back
        // before the application quits.
        DisAbleAllModel ();
    }

    public void ResetModelHero () {
        DisAbleAllModel ();

        // With every skin already off, turning the group parents on leaves nothing visible until
        // an Active or Show call picks a model.
        for (int i = 0; i < listGroupModelHero.Count; i++) {
            listGroupModelHero[i].SetActive (true);
        }

        ResetPosition ();
    }

    void DisAbleAllModel () {
        // Restoring the shader first means switching to any model always drops the gray look.
        ReloadShader ();

        defaultBoy.SetActive (false);
        defaultGirl.SetActive (false);

        tempInt = listModelSkinCaptain.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinCaptain[i].SetActive (false);
        }

        tempInt = listModelSkinIron.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinIron[i].SetActive (false);
        }

        tempInt = listModelSkinHulk.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinHulk[i].SetActive (false);
        }

        tempInt = listModelSkinFire.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinFire[i].SetActive (false);
        }

        tempInt = listModelSkinWolf.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinWolf[i].SetActive (false);
        }

        tempInt = listModelSkinWonderGirl.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinWonderGirl[i].SetActive (false);
        }

        tempInt = listModelSkinSpriderman.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinSpriderman[i].SetActive (false);
        }

        tempInt = listModelSkinLoki.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinLoki[i].SetActive (false);
        }

        tempInt = listModelSkinHawk.Count;
        for (int i = 0; i < tempInt; i++) {
            listModelSkinHawk[i].SetActive (false);
        }
    }

    void DisAbleModelFirst () {
        defaultBoy.SetActive (false);
        defaultGirl.SetActive (false);
    }

    public void ResetPosition () {
        rectTrans.localPosition = Vector3.zero;
    }

    public void ActiveModelCaptain () {
        DisAbleAllModel ();
        // Each ActiveModel method clears everything and then shows the first skin in its hero's
        // list.
        listModelSkinCaptain[0].SetActive (true);
    }

    public void ActiveModelFire () {
        DisAbleAllModel ();
        listModelSkinFire[0].SetActive (true);
    }

    public void ActiveModelHulk () {
        DisAbleAllModel ();
        listModelSkinHulk[0].SetActive (true);
    }

    public void ActiveModelWofl () {
        DisAbleAllModel ();
        listModelSkinWolf[0].SetActive (true);
    }

    public void ActiveModelDefault () {
        DisAbleAllModel ();

        // Profile gender is read with GetGenderHero (1); any value other than Config.FEMALE shows
        // the boy model.
        if (GameManager.instance.data.profile.GetGenderHero (1) == Config.FEMALE) {
            defaultBoy.SetActive (false);
            defaultGirl.SetActive (true);
        } else {
            defaultGirl.SetActive (false);
            defaultBoy.SetActive (true);
        }
    }

    public void ActiveModelIron () {
        DisAbleAllModel ();
        listModelSkinIron[0].SetActive (true);
    }

    public void ActiveModelWonderGirl () {
        DisAbleAllModel ();
        listModelSkinWonderGirl[0].SetActive (true);
    }

    public void ActiveModelSpiderMan () {
        DisAbleAllModel ();
        listModelSkinSpriderman[0].SetActive (true);
    }

    public void ActiveModelLoki () {
        DisAbleAllModel ();
        listModelSkinLoki[0].SetActive (true);
    }

    public void ActiveModelHawkeye () {
        DisAbleAllModel ();
        listModelSkinHawk[0].SetActive (true);
    }

    /// <summary>
    /// An id with no case hits default and does nothing, so the previous model stays visible.
    /// </summary>
    public void ShowTypeHero (int id) {
        switch (id) {
            case 58:
                ActiveModelDefault ();
                break;
            case 62:
                ActiveModelCaptain ();
                break;
            case 61:
                ActiveModelIron ();
                break;
            case 59:
                ActiveModelFire ();
                break;
            case 63:
                ActiveModelHulk ();
                break;
            case 60:
                ActiveModelWofl ();
                break;
            case 94:
                ActiveModelWonderGirl ();
                break;
            case 95:
                ActiveModelSpiderMan ();
                break;
            case 97:
                ActiveModelLoki ();
                break;
            case 98:
                ActiveModelHawkeye ();
                break;
            default:
                break;
        }
    }

    public void ShowModelHero (int idHeroServer, int idSkin) {
        // The converted id must be a valid index into whichever skin list the hero case picks.
        int id = Config.ConvertIdSkinToIdModel(idSkin);

        // Clears all first; the DEFAULT case clears again inside ActiveModelDefault, and a hero
        // value with no case leaves everything off.
        DisAbleAllModel ();

        switch ((TypeHeroServer) idHeroServer) {
            case TypeHeroServer.DEFAULT:
                ActiveModelDefault ();
                break;
            case TypeHeroServer.CAPTAIN_AMERICA:
                listModelSkinCaptain[id].SetActive (true);
                break;
            case TypeHeroServer.IRON_MAN:
                listModelSkinIron[id].SetActive (true);
                break;
            case TypeHeroServer.HUMAN_TORCH:
                listModelSkinFire[id].SetActive (true);
                break;
            case TypeHeroServer.HULK:
                listModelSkinHulk[id].SetActive (true);
                break;
            case TypeHeroServer.WOLVERINE:
                listModelSkinWolf[id].SetActive (true);
                break;
            case TypeHeroServer.WONDERWOMAN:
                listModelSkinWonderGirl[id].SetActive (true);
                break;
            case TypeHeroServer.SPIDERMAN:
                listModelSkinSpriderman[id].SetActive (true);
                break;
            case TypeHeroServer.LOKI:
                listModelSkinLoki[id].SetActive (true);
                break;
            case TypeHeroServer.HAWKEYE:
                listModelSkinHawk[id].SetActive (true);
                break;
        }
    }

    public void ReloadShader () {
        // Puts back the shader read from materialDefaultBoy, not the material's own earlier
        // shader, then clears the field so a second call does nothing.
        if (curentMaterial != null) {
            curentMaterial.shader = normalShader;
            curentMaterial = null;
        }
    }

    /// <summary>
    /// Call this after ShowModelHero or ShowTypeHero, since their DisAbleAllModel call restores the
    /// shader and would undo the gray.
    /// </summary>
    public void SetGrayHero (int idCardShop, int idSkin) {
        // Restoring the previous material first keeps at most one material gray at a time.
        ReloadShader ();
        
        int id = Config.ConvertIdSkinToIdModel(idSkin);
    
        switch (idCardShop) {
            case 58:
                // Same gender rule as ActiveModelDefault, so the grayed material matches the
                // default model shown.
                if (GameManager.instance.data.profile.GetGenderHero (1) == Config.FEMALE) {
                    curentMaterial = materialDefaultGirl;
                } else {
                    curentMaterial = materialDefaultBoy;
                }            
                break;
            case 62:
                // Uses the same model id as ShowModelHero, so the grayed material belongs to the
                // skin being shown.
                curentMaterial = listMaterialCaptains[id];
                break;
            case 61:
                curentMaterial = listMaterialIrons[id];
                break;
            case 59:
                curentMaterial = listMaterialFires[id];
                break;
            case 63:
                curentMaterial = listMaterialHulks[id];
                break;
            case 60:
                curentMaterial = listMaterialWolfs[id];
                break;
            case 94:
                curentMaterial = listMaterialWonderGirls[id];
                break;
            case 95:
                curentMaterial = listMaterialSpridermans[id];
                break;
            case 97:
                curentMaterial = listMaterialLokis[id];
                break;
            case 98:
                curentMaterial = listMaterialHawks[id];
                break;
            default:
                break;
        }

        // The gray shader stays until the next ReloadShader, which every Active or Show call
        // triggers.
        curentMaterial.shader = grayShader;
    }
}
