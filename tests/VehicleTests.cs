/*
 * Drives the garage screen opened from the main menu: browsing vehicles, buying vehicles and
 * colours, applying a colour and stickers, the turntable, and the continue and back buttons.
 * Garage loads the menu and returns the active selection component, and Active turns an object
 * list into the indices that are shown, so each state is compared as a short index array. Cash is
 * seeded through PlayerPrefs before the garage opens. Some tests then load GamePlay to check that
 * the picked look carries into play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;

public class VehicleTests
{
    /// <summary>
    /// One frame after activation lets the screen lay out its locks, prices and lists before they
    /// are read.
    /// </summary>
    static VehicleSelection Garage()
    {
        Load("MainMenu");
        UIController.instance.VehicalSelection.SetActive(true);
        Host.RunFrame(0.1f);
        return UIController.instance.VehicalSelection.GetComponent<VehicleSelection>();
    }

    /// <summary>
    /// Returns the indices of active entries in order; for example, with only the second and fourth
    /// active, it gives { 1, 3 }.
    /// </summary>
    static int[] Active(GameObject[] list)
    {
        return Enumerable.Range(0, list.Length).Where(i => list[i].activeSelf).ToArray();
    }

    [Fact]
    public void ArrowsWrapAndLockedVehiclesShowTheirPrice()
    {
        Fresh();
        var garage = Garage();
        // On a fresh start only vehicle 0 is unlocked, so lower locks show on 1 to 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Active(garage.vehicle_LowerLockList));
        // Left from vehicle 0 wraps to the last one, 4, and stores it as the selection even though
        // it is locked.
        garage.ArrowBtnClicked("Left");
        Assert.Equal(new[] { 4 }, Active(garage.vehicleList));
        Assert.Equal(new[] { 4 }, Active(garage.StatsList));
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.True(garage.vehicle_CenterLock.activeSelf && garage.buyBtn.activeSelf);
        Assert.Equal("10000", garage.vehicleBuy_txt.text);
        Assert.False(garage.continueBtn.GetComponent<Button>().interactable);
        // Right from the last vehicle wraps back to 0, which is owned, so the lock and buy button
        // hide and continue is enabled again.
        garage.ArrowBtnClicked("Right");
        Assert.Equal(new[] { 0 }, Active(garage.vehicleList));
        Assert.False(garage.vehicle_CenterLock.activeSelf || garage.buyBtn.activeSelf);
        Assert.True(garage.continueBtn.GetComponent<Button>().interactable);
        garage.DirectVehicleShow(2);
        Assert.Equal(new[] { 2 }, Active(garage.vehicleList));
        Assert.Equal("7000", garage.vehicleBuy_txt.text);
    }

    [Fact]
    public void BuyingAVehicleNeedsItsPrice()
    {
        Fresh();
        PlayerPrefs.SetInt("TotalCash", 6500);
        var garage = Garage();
        var popup = garage.purchasingPopUp.GetComponent<PurchasingPopUp>();
        garage.DirectVehicleShow(2);
        // 6500 is below the 7000 price of vehicle 2, so the pop-up offers the store instead of a
        // yes button.
        garage.vehicleBuyBtnClicked();
        Assert.Equal("Not Enough Gold To Buy This \n Go To Store", popup.msg.text);
        Assert.True(popup.storeBtn.activeSelf && !popup.yesBtn.activeSelf);
        popup.StoreBtnClicked();
        Assert.True(popup.storePop.activeSelf);
        popup.NoBtnClicked();
        Assert.False(popup.gameObject.activeSelf);

        garage.DirectVehicleShow(1);
        garage.vehicleBuyBtnClicked();
        Assert.Equal("Are You Sure ?", popup.msg.text);
        // Buying vehicle 1 leaves 500 of 6500, so its price is 6000.
        popup.YesBtnClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.Equal("500", UIController.instance.totalCash.text);
        Assert.False(garage.vehicle_LowerLockList[1].activeSelf || garage.vehicle_CenterLock.activeSelf || popup.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingAColourMakesItPickable()
    {
        Fresh();
        PlayerPrefs.SetInt("TotalCash", 2000);
        var garage = Garage();
        var popup = garage.purchasingPopUp.GetComponent<PurchasingPopUp>();
        Assert.All(garage.ColorList, color => Assert.False(color.GetComponent<Button>().interactable));
        // Colour 3 draws a warning with 2000 cash, while colour 2 draws a confirmation.
        garage.ColorBuyBtnClicked(3);
        Assert.Equal("Warning", popup.title.text);
        popup.NoBtnClicked();
        garage.ColorBuyBtnClicked(2);
        Assert.Equal("Confirmation", popup.title.text);
        popup.YesBtnClicked();
        // Buying colour 2 spends all 2000, so it costs exactly 2000.
        Assert.Equal(1, PlayerPrefs.GetInt("Color_2"));
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.Equal("0", UIController.instance.totalCash.text);
        // Only the bought colour becomes pickable, and its own buy button is the one that hides.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => garage.ColorList[i].GetComponent<Button>().interactable));
        Assert.Equal(new[] { 0, 1, 3, 4 }, Active(garage.ColorBtnList));
    }

    [Fact]
    public void PickedColourShowsOnTheCarInPlay()
    {
        Fresh();
        var garage = Garage();
        garage.DirectVehicleShow(3);
        garage.ColorClicked(1);
        // The colour is applied to the shown vehicle body at once, and its index is stored for
        // later scenes.
        Assert.Equal(Color.red, garage.vehicleBodyList[3].GetComponent<MeshRenderer>().material.color);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicleColor"));
        Load("GamePlay");
        // In play, the same body index carries the stored colour on its shared material.
        Assert.Equal(Color.red, Object.FindObjectOfType<LevelManager>().CarsBodyList[3].sharedMaterial.color);
    }

    [Fact]
    public void UnlockAllUnlocksEveryVehicle()
    {
        Fresh();
        // The Unlock_All flag alone clears every lower lock when the garage opens.
        PlayerPrefs.SetInt("Unlock_All", 1);
        Assert.Empty(Active(Garage().vehicle_LowerLockList));
    }

    [Fact]
    public void ContinueShowsLoadingAndBackShowsTheMenuCamera()
    {
        Fresh();
        var garage = Garage();
        garage.ContinueBtnClicked();
        Assert.True(garage.loadingPanel.activeSelf && !garage.vehicleSelection_UI.activeSelf);
        garage.vehicleSelection_UI.SetActive(true);
        garage.BackBtnClicked();
        Assert.True(garage.mainCam.activeSelf && !garage.vehicleSelection_UI.activeSelf);
        // The message pop-up is shown and the cars panel hidden by hand, so the pop-up's back
        // button is tested on its own.
        garage.MsgPopUp.SetActive(true);
        garage.carsPanel.SetActive(false);
        garage.BackBtnPopUp();
        Assert.True(garage.carsPanel.activeSelf && !garage.MsgPopUp.activeSelf);
    }

    [Fact]
    public void TurntableFollowsTheDragOrSpinsSlowly()
    {
        Fresh();
        var model = Garage().GetComponentInChildren<CharacterRotation>().transform;
        float y = model.rotation.eulerAngles.y;
        // A one-frame touch moving 10 units right turns the model by -8 degrees over a half-second
        // frame.
        Input.SetFrame(new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10f, 0f) } });
        Host.RunFrame(0.5f);
        Assert.Equal(y - 8f, model.rotation.eulerAngles.y, 3);
        // The next half-second frame adds only -0.1 degree, the slow spin. The comparison is to
        // three decimal places.
        Host.RunFrame(0.5f);
        Assert.Equal(y - 8.1f, model.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void StickersAndTrafficCarLook()
    {
        Fresh();
        var stickers = Garage().GetComponentInChildren<Stickers>();
        // Every sticker renderer takes material 1 from the list.
        stickers.StickersTexturesChange(1);
        Assert.All(stickers.stickersList, sticker => Assert.Same(stickers.matList[1], sticker.material));
        Load("GamePlay");
        var look = Object.FindObjectOfType<CarColorChange>();
        // The traffic car's body uses one of its listed colours, and its wheel tweens run until
        // DisableTime has passed.
        Assert.Contains(look.bodyMesh.material, look.CarColorList);
        Assert.All(look.tweenRotaionList, wheel => Assert.True(wheel.enabled));
        Run(look.DisableTime);
        Assert.All(look.tweenRotaionList, wheel => Assert.False(wheel.enabled));
    }
}
