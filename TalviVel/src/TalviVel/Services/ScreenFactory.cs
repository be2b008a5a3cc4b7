/*
 * Creates the application's screens and passes messages, logging, translation and date parsing on
 * to one main form. The constructor stores that form. Most other members either call it or call
 * static framework helpers such as Translator, SoundSettings and Utility. Most New...Screen
 * methods follow the same steps: construct the screen (sometimes with constructor arguments),
 * attach the caller's event handler, set any extra properties, and pass the screen to
 * RegisterScreen. A few builders change that order: they arrange layout before registering, or
 * trigger a reload, selection or validation afterwards. Error and warning messages also write the
 * static SoundSettings.IsSuccess flag, which is state shared beyond this class.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Screens;
using BXMobileLMSData;
using MelneTor.Events;
using BXMobileClientFrameworkWM6.Utilities;
using BxServiceCommon.Data;

namespace TalviVel.Services
{
    /// <summary>
    /// Implements IScreenFactory by delegating to the form. It keeps no reference to the screens it
    /// builds: each screen lives in a local variable, so once RegisterScreen returns, any further
    /// reference is whatever the form holds.
    /// </summary>
    public class ScreenFactory : IScreenFactory
    {
        #region Properties

        /// <summary>
        /// This is the form that every screen is registered with and that receives each message,
        /// log entry and key query. The constructor assigns it, and nothing else here reassigns it.
        /// Nothing checks it for null, so a null form only surfaces as a NullReferenceException at
        /// the first member that uses it.
        /// </summary>
        private MainForm MainForm { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// ScreenFactory Constructor
        /// </summary>
        /// <param name="mainForm"></param>
        public ScreenFactory(MainForm mainForm)
        {
            // This is the single assignment. Because the whole property is private, code outside
            // this class can neither read the form through the factory nor replace it after
            // construction.
            this.MainForm = mainForm;
        }

        #endregion
        
        #region IScreenFactory Members

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="adminInfo"></param>
        public void SetAdminInfo(AdminInfo adminInfo)
        {
            // The localization type handed over with the admin info is VelmeDor.L.
            // Screens built later get their text through the form initialised here.
            this.MainForm.Initialize(adminInfo, typeof(VelmeDor.L));
        }
        
        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="text"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string TranslateText(string text, params Object[] parameters)
        {
            // Calls the framework's static translator with its fully qualified name. The params
            // array is forwarded as it is, so callers supply arguments in whatever form
            // GetTranslatedText expects, and this class adds no formatting or fallback of its own.
            return BXMobileClientFrameworkWM6.Utilities.Translator.GetTranslatedText(text, parameters);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void ShowErrorMessage(string message, string details)
        {
            // Setting IsSuccess to false before PlaySound selects the failure cue. The flag is
            // static, so it stays false for any later sound that does not assign it.
            // ShowInformationMessage is one such sound.
            BXMobileClientFrameworkWM6.Utilities.SoundSettings.IsSuccess = false;
            // The sound is triggered before the message is handed to the form, so it uses the flag
            // value set on the line above. The warning path uses the same order.
            BXMobileClientFrameworkWM6.Utilities.SoundSettings.PlaySound();
            // Error is the only value that differs from the warning path. Message and details are
            // passed on unchanged, and the form decides how the details part is presented.
            this.MainForm.ShowMessage(BXMobileClientFrameworkWM6.Utilities.MessageType.Error, message, details);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void ShowWarningMessage(string message, string details)
        {
            // Warnings clear the static success flag exactly as errors do, so the same failure cue
            // plays for both kinds of message.
            BXMobileClientFrameworkWM6.Utilities.SoundSettings.IsSuccess = false;
            // This plays with IsSuccess already false, so the cue a warning produces cannot depend
            // on earlier messages.
            BXMobileClientFrameworkWM6.Utilities.SoundSettings.PlaySound();
            // Identical to the error path apart from the Warning message type, which is the only
            // value the form receives to tell the two apart.
            this.MainForm.ShowMessage(BXMobileClientFrameworkWM6.Utilities.MessageType.Warning, message, details);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void ShowInformationMessage(string message, string details)
        {
            // Unlike the error and warning paths, this method does not assign IsSuccess. The cue
            // therefore depends on the last value any code wrote to the static flag. For example,
            // right after ShowErrorMessage it is still false.
            BXMobileClientFrameworkWM6.Utilities.SoundSettings.PlaySound();
            // Information is the third message type passed to the same form method. Message and
            // details are forwarded untouched, just as in the other two Show methods.
            this.MainForm.ShowMessage(BXMobileClientFrameworkWM6.Utilities.MessageType.Information, message, details);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool ShowYesNoMessageBox(string message)
        {
            // The form's answer is returned directly, and it is the only value any of the message
            // methods returns to the caller. No sound is played for this prompt, unlike the Show
            // methods.
            return this.MainForm.ShowYesNoMessageBox(message);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void LogError(string message, string details)
        {
            // Writes an error through the form's Log method without a sound and without a visible
            // message. Every log level in this class passes the same trailing false.
            this.MainForm.Log(BXMobileClientFrameworkWM6.Utilities.MessageType.Error, message, details, false);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void LogWarning(string message, string details)
        {
            // This matches LogError except for the Warning type. Both methods end with the same
            // false argument, so they differ only in how the form labels the entry.
            this.MainForm.Log(BXMobileClientFrameworkWM6.Utilities.MessageType.Warning, message, details, false);
        }

        /// <summary>
        /// IScreenFactory
        /// </summary>
        /// <param name="message"></param>
        /// <param name="details"></param>
        public void LogInformation(string message, string details)
        {
            // This is the information level of the three Log wrappers. No sound or SoundSettings
            // change is involved, so logging never alters the flag the Show methods depend on.
            this.MainForm.Log(BXMobileClientFrameworkWM6.Utilities.MessageType.Information, message, details, false);
        }

        /// <summary>
        ///  IScreenFactory
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public bool DateParseable(string text, out DateTime? value)
        {
            // Both the bool result and the nullable out value come from Utility.DateParseable
            // without change. Whatever that helper does with empty, null or malformed text is what
            // callers of this method get.
            return Utility.DateParseable(text, out value);
        }

        /// <summary>
        ///  IScreenFactory
        /// </summary>
        public void SuspendUI()
        {
        }

        /// <summary>
        ///  IScreenFactory
        /// </summary>
        public void ResumeUI()
        {
        }

        #region IScreenFactory New Screen Functions
        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSplashScreen(SplashEvents appLogicEventHandler)
        {
            // This is the simplest form of the builder pattern used throughout: no constructor
            // arguments, no extra properties, and the handler is attached before the screen goes
            // to RegisterScreen.
            Screens.SplashScreen splashScreen = new TalviVel.Screens.SplashScreen();
            // The handler is set before registration, so the screen already has its event target
            // when the form receives it. If these two lines were swapped, RegisterScreen would
            // receive a screen whose AppLogicEventHandler is still unset.
            splashScreen.AppLogicEventHandler = appLogicEventHandler;
            // After this call the factory holds no reference to the splash screen. The local
            // variable goes out of scope, and any further access depends on what the form keeps.
            this.MainForm.RegisterScreen(splashScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewLoginScreen(LoginEvents appLogicEventHandler)
        {
            // Same three steps as the splash builder, with the LoginEvents handler type and no
            // options.
            Screens.LoginScreen loginScreen = new TalviVel.Screens.LoginScreen();
            loginScreen.AppLogicEventHandler = appLogicEventHandler;
            // The login screen is registered like any other. This factory does not treat it
            // specially, so any special handling would have to come from the form or the handler.
            this.MainForm.RegisterScreen(loginScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewMainMenuScreen(MainMenuEvents appLogicEventHandler)
        {
            // The main menu builder takes only its handler and follows the plain pattern, with no
            // constructor arguments or properties.
            Screens.MainMenuScreen mainMenuScreen = new TalviVel.Screens.MainMenuScreen();
            mainMenuScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(mainMenuScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBinAttributesScreen(BinAttributesEvents appLogicEventHandler)
        {
            // This builds the bin attributes screen with the plain pattern. Only a
            // BinAttributesEvents handler can be attached, and the compiler enforces that type.
            Screens.BinAttributesScreen binAttributesScreen = new TalviVel.Screens.BinAttributesScreen();
            binAttributesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(binAttributesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="isSupplier"></param>
        public void NewBusinessPartnerSelectionScreen(BusinessPartnerSelectionEvents appLogicEventHandler, bool isSupplier)
        {
            // isSupplier reaches the screen only through its constructor. The factory does not
            // inspect the flag and only forwards it, so one screen class serves both values.
            Screens.BusinessPartnerSelectionScreen businessPartnerSelectionScreen = new TalviVel.Screens.BusinessPartnerSelectionScreen(isSupplier);
            businessPartnerSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            // Registration happens after construction and handler assignment, so the supplier flag
            // is fixed before the form receives the screen.
            this.MainForm.RegisterScreen(businessPartnerSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBusinessPlaceSelectionScreen(BusinessPlaceSelectionEvents appLogicEventHandler)
        {
            // Business place selection has no options. It is built and registered exactly like the
            // login and menu screens.
            Screens.BusinessPlaceSelectionScreen businessPlaceSelectionScreen = new TalviVel.Screens.BusinessPlaceSelectionScreen();
            businessPlaceSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(businessPlaceSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateDeliveryScreen(CreateDeliveryEvents appLogicEventHandler)
        {
            // This is the first of the create-delivery builders. The header screen takes no
            // arguments, and its lines and quantities screens come next.
            Screens.CreateDeliveryScreen createDeliveryScreen = new TalviVel.Screens.CreateDeliveryScreen();
            createDeliveryScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(createDeliveryScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateDeliveryLinesScreen(CreateDeliveryLinesEvents appLogicEventHandler)
        {
            // The lines screen for create delivery follows the plain pattern. Unlike several other
            // lines screens in this file, it does not call ArrangeControls before registering.
            Screens.CreateDeliveryLinesScreen createDeliveryLinesScreen = new TalviVel.Screens.CreateDeliveryLinesScreen();
            createDeliveryLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(createDeliveryLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreateDeliveryQuantitiesNormalScreen(CreateDeliveryQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The quantities builders receive hasTotalQuantity as a method argument and set it as
            // a property after construction but before registration. This way the value is already
            // in place when the form receives the screen.
            Screens.CreateDeliveryQuantitiesNormalScreen createDeliveryQuantitiesNormalScreen = new TalviVel.Screens.CreateDeliveryQuantitiesNormalScreen();
            createDeliveryQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            // The flag is forwarded without interpretation. For example, calling with (handler,
            // true) gives a screen whose HasTotalQuantity is true at registration time.
            createDeliveryQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createDeliveryQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreateDeliveryQuantitiesBatchScreen(CreateDeliveryQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant of create-delivery quantities matches the normal variant line for
            // line. It differs only in screen class and handler type.
            Screens.CreateDeliveryQuantitiesBatchScreen createDeliveryQuantitiesBatchScreen = new TalviVel.Screens.CreateDeliveryQuantitiesBatchScreen();
            createDeliveryQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            // The flag is set before RegisterScreen, as in the normal variant, so every
            // create-delivery quantities screen is registered with its flag already set.
            createDeliveryQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createDeliveryQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreateDeliveryQuantitiesSerialScreen(CreateDeliveryQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant completes the trio. It has the same argument and the same order
            // of steps as the normal and batch builders above.
            Screens.CreateDeliveryQuantitiesSerialScreen createDeliveryQuantitiesSerialScreen = new TalviVel.Screens.CreateDeliveryQuantitiesSerialScreen();
            createDeliveryQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            createDeliveryQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createDeliveryQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBatchDeliveryScreen(BatchDeliveryEvents appLogicEventHandler)
        {
            // Batch delivery has its own header screen, built with the plain pattern and no
            // options.
            Screens.BatchDeliveryScreen batchDeliveryScreen = new TalviVel.Screens.BatchDeliveryScreen();
            batchDeliveryScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(batchDeliveryScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBatchDeliveryLinesScreen(BatchDeliveryLinesEvents appLogicEventHandler)
        {
            // The lines screen for batch delivery takes only its handler. No layout call or
            // property is applied before registering.
            Screens.BatchDeliveryLinesScreen batchDeliveryLinesScreen = new TalviVel.Screens.BatchDeliveryLinesScreen();
            batchDeliveryLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(batchDeliveryLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateGoodsReceiptPOScreen(CreateGoodsReceiptPOEvents appLogicEventHandler)
        {
            // The create goods receipt PO header screen takes no arguments, unlike its quantities
            // screens, which receive isFreeGRPO.
            Screens.CreateGoodsReceiptPOScreen createGoodsReceiptPOScreen = new TalviVel.Screens.CreateGoodsReceiptPOScreen();
            createGoodsReceiptPOScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(createGoodsReceiptPOScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateGoodsReceiptPOLinesScreen(CreateGoodsReceiptPOLinesEvents appLogicEventHandler)
        {
            // This lines screen is one of the builders that prepares its layout in the factory
            // rather than leaving it to registration.
            Screens.CreateGoodsReceiptPOLinesScreen createGoodsReceiptPOLinesScreen = new TalviVel.Screens.CreateGoodsReceiptPOLinesScreen();
            createGoodsReceiptPOLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            // ArrangeControls runs after the handler is attached and before RegisterScreen, so the
            // layout is settled before the form receives the screen. The same order appears in the
            // other lines builders that call ArrangeControls.
            createGoodsReceiptPOLinesScreen.ArrangeControls();
            // Registration comes last. Any layout the form performs during RegisterScreen
            // therefore starts from controls that are already arranged.
            this.MainForm.RegisterScreen(createGoodsReceiptPOLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        /// <param name="isFreeGRPO"></param>
        public void NewCreateGoodsReceiptPOQuantitiesNormalScreen(CreateGoodsReceiptPOQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO)
        {
            // isFreeGRPO goes into the constructor, while hasTotalQuantity is set as a property
            // afterwards. Only the constructor flag is available while the screen is being
            // constructed; the other arrives one line later.
            Screens.CreateGoodsReceiptPOQuantitiesNormalScreen createGoodsReceiptPOQuantitiesNormalScreen = new TalviVel.Screens.CreateGoodsReceiptPOQuantitiesNormalScreen(isFreeGRPO);
            
            // The handler is attached after construction, so the constructor cannot use the
            // handler even though it already has isFreeGRPO.
            createGoodsReceiptPOQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            // Worked example: calling with (handler, false, true) builds the screen with true,
            // then sets HasTotalQuantity to false before registration.
            createGoodsReceiptPOQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createGoodsReceiptPOQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        /// <param name="isFreeGRPO"></param>
        public void NewCreateGoodsReceiptPOQuantitiesBatchScreen(CreateGoodsReceiptPOQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO)
        {
            // The batch variant receives both flags in the same way as the normal one: isFreeGRPO
            // in the constructor and hasTotalQuantity as a property.
            Screens.CreateGoodsReceiptPOQuantitiesBatchScreen createGoodsReceiptPOQuantitiesBatchScreen = new TalviVel.Screens.CreateGoodsReceiptPOQuantitiesBatchScreen(isFreeGRPO);
            createGoodsReceiptPOQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            createGoodsReceiptPOQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createGoodsReceiptPOQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        /// <param name="isFreeGRPO"></param>
        public void NewCreateGoodsReceiptPOQuantitiesSerialScreen(CreateGoodsReceiptPOQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity, bool isFreeGRPO)
        {
            // The serial variant completes the create goods receipt PO quantities set, with the
            // same argument order and sequence of steps.
            Screens.CreateGoodsReceiptPOQuantitiesSerialScreen createGoodsReceiptPOQuantitiesSerialScreen = new TalviVel.Screens.CreateGoodsReceiptPOQuantitiesSerialScreen(isFreeGRPO);
            createGoodsReceiptPOQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            createGoodsReceiptPOQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(createGoodsReceiptPOQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateSOWithBatchScreen(CreateSOWithBatchEvents appLogicEventHandler)
        {
            // The sales order with batch header screen is built with the plain pattern and takes
            // no options.
            Screens.CreateSOWithBatchScreen createSOWithBatchScreen = new TalviVel.Screens.CreateSOWithBatchScreen();
            createSOWithBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(createSOWithBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreateSOLinesWithBatchScreen(CreateSOLinesWithBatchEvents appLogicEventHandler)
        {
            // Its lines screen also takes no options and does not call ArrangeControls before
            // registering.
            Screens.CreateSOLinesWithBatchScreen createSOLinesWithBatchScreen = new TalviVel.Screens.CreateSOLinesWithBatchScreen();
            createSOLinesWithBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(createSOLinesWithBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsIssueScreen(GoodsIssueEvents appLogicEventHandler)
        {
            // The goods issue header follows the plain pattern, and its lines and quantities
            // builders follow it in the file.
            Screens.GoodsIssueScreen goodsIssueScreen = new TalviVel.Screens.GoodsIssueScreen();
            goodsIssueScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(goodsIssueScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsIssueLinesScreen(GoodsIssueLinesEvents appLogicEventHandler)
        {
            // The goods issue lines screen is registered directly after its handler is attached.
            Screens.GoodsIssueLinesScreen goodsIssueLinesScreen = new TalviVel.Screens.GoodsIssueLinesScreen();
            goodsIssueLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(goodsIssueLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsIssueQuantitiesNormalScreen(GoodsIssueQuantitiesNormalEvents appLogicEventHandler,bool hasTotalQuantity)
        {
            // The first of three goods issue quantities builders. Each stores hasTotalQuantity as
            // a property before registration.
            Screens.GoodsIssueQuantitiesNormalScreen goodsIssueQuantitiesNormalScreen = new TalviVel.Screens.GoodsIssueQuantitiesNormalScreen();
            goodsIssueQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            goodsIssueQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsIssueQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsIssueQuantitiesBatchScreen(GoodsIssueQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch goods issue quantities screen is identical in shape to the normal one. It
            // has a different class and handler type but the same flag handling.
            Screens.GoodsIssueQuantitiesBatchScreen goodsIssueQuantitiesBatchScreen = new TalviVel.Screens.GoodsIssueQuantitiesBatchScreen();
            goodsIssueQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            goodsIssueQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsIssueQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsIssueQuantitiesSerialScreen(GoodsIssueQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial goods issue quantities screen follows the same steps, so all three goods
            // issue quantities screens receive the flag in the same way.
            Screens.GoodsIssueQuantitiesSerialScreen goodsIssueQuantitiesSerialScreen = new TalviVel.Screens.GoodsIssueQuantitiesSerialScreen();
            goodsIssueQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            goodsIssueQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsIssueQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptScreen(GoodsReceiptEvents appLogicEventHandler)
        {
            // The goods receipt header screen is plain and, unlike the PO-based receipt screens
            // below, does not take isGoodsReturn.
            Screens.GoodsReceiptScreen goodsReceiptScreen = new TalviVel.Screens.GoodsReceiptScreen();
            goodsReceiptScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(goodsReceiptScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptLinesScreen(GoodsReceiptLinesEvents appLogicEventHandler)
        {
            // The goods receipt lines screen is also plain, with no layout call, no flag and no
            // post-registration action.
            Screens.GoodsReceiptLinesScreen goodsReceiptLinesScreen = new TalviVel.Screens.GoodsReceiptLinesScreen();
            goodsReceiptLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(goodsReceiptLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptPOScreen(GoodsReceiptPOEvents appLogicEventHandler, bool isGoodsReturn)
        {
            // isGoodsReturn is passed to the constructor, so a single screen class handles both
            // values. The factory never reads the flag itself.
            Screens.GoodsReceiptPOScreen goodsReceiptPOScreen = new TalviVel.Screens.GoodsReceiptPOScreen(isGoodsReturn);
            goodsReceiptPOScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(goodsReceiptPOScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptPOPostSelectionScreen(GoodsReceiptPOPostSelectionEvents appLogicEventHandler)
        {
            // This is the only builder in the file that selects list elements. It is also one of
            // the few that still acts on the screen after registering it.
            Screens.GoodsReceiptPOPostSelectionScreen goodsReceiptPOPostSelectionScreen = new TalviVel.Screens.GoodsReceiptPOPostSelectionScreen();
            goodsReceiptPOPostSelectionScreen.AppLogicEventHandler = appLogicEventHandler;

            // Registration happens before selection, so the screen is already with the form when
            // its elements are selected.
            this.MainForm.RegisterScreen(goodsReceiptPOPostSelectionScreen);
            // Runs on the registered instance. If RegisterScreen changes the screen's list
            // contents, the selection applies to the list as it stands after that change.
            goodsReceiptPOPostSelectionScreen.SelectAllListElements();
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptPOLinesScreen(GoodsReceiptPOLinesEvents appLogicEventHandler, bool isGoodsReturn)
        {
            // The PO lines screen receives isGoodsReturn through its constructor, like the header
            // screen built by NewGoodsReceiptPOScreen.
            Screens.GoodsReceiptPOLinesScreen goodsReceiptPOLinesScreen = new TalviVel.Screens.GoodsReceiptPOLinesScreen(isGoodsReturn);
            goodsReceiptPOLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            // ArrangeControls runs before registration, which matches the create goods receipt PO
            // lines builder.
            goodsReceiptPOLinesScreen.ArrangeControls();
            this.MainForm.RegisterScreen(goodsReceiptPOLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGoodsReceiptPOAPReserveInvoiceLinesScreen(GoodsReceiptPOAPReserveInvoiceLinesEvents appLogicEventHandler)
        {
            Screens.GoodsReceiptPOAPReserveInvoiceLinesScreen goodsReceiptPOAPReserveInvoiceLinesScreen = new TalviVel.Screens.GoodsReceiptPOAPReserveInvoiceLinesScreen();
            goodsReceiptPOAPReserveInvoiceLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            // The reserve invoice lines screen also arranges its controls before RegisterScreen,
            // but it takes no goods-return flag, unlike the ordinary PO lines builder.
            goodsReceiptPOAPReserveInvoiceLinesScreen.ArrangeControls();
            this.MainForm.RegisterScreen(goodsReceiptPOAPReserveInvoiceLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsReceiptPOQuantitiesNormalScreen(GoodsReceiptPOQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn)
        {
            // Two flags arrive by different routes: isGoodsReturn goes to the constructor and
            // hasTotalQuantity to a property. For example, (handler, true, false) builds the
            // screen with false, then sets HasTotalQuantity to true.
            Screens.GoodsReceiptPOQuantitiesNormalScreen goodsReceiptPOQuantitiesNormalScreen = new TalviVel.Screens.GoodsReceiptPOQuantitiesNormalScreen(isGoodsReturn);
            goodsReceiptPOQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            // This property is set after construction, so during construction the screen cannot
            // see the hasTotalQuantity value it is about to receive.
            goodsReceiptPOQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsReceiptPOQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsReceiptPOQuantitiesBatchScreen(GoodsReceiptPOQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn)
        {
            // The batch variant of goods receipt PO quantities has the same parameters and the
            // same constructor-then-property order as the normal variant.
            Screens.GoodsReceiptPOQuantitiesBatchScreen goodsReceiptPOQuantitiesBatchScreen = new TalviVel.Screens.GoodsReceiptPOQuantitiesBatchScreen(isGoodsReturn);
            goodsReceiptPOQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            goodsReceiptPOQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsReceiptPOQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewGoodsReceiptPOQuantitiesSerialScreen(GoodsReceiptPOQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity, bool isGoodsReturn)
        {
            // The serial variant completes the set. The parameter order (handler,
            // hasTotalQuantity, isGoodsReturn) differs from the constructor order, so the flags
            // are easy to transpose at a call site.
            Screens.GoodsReceiptPOQuantitiesSerialScreen goodsReceiptPOQuantitiesSerialScreen = new TalviVel.Screens.GoodsReceiptPOQuantitiesSerialScreen(isGoodsReturn);
            goodsReceiptPOQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            goodsReceiptPOQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(goodsReceiptPOQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewInventoryCountingScreen(InventoryCountingEvents appLogicEventHandler)
        {
            // The inventory counting header screen takes no arguments, and its location and
            // quantities screens follow.
            Screens.InventoryCountingScreen inventoryCountingScreen = new TalviVel.Screens.InventoryCountingScreen();
            inventoryCountingScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(inventoryCountingScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewInventoryCountingLocationScreen(InventoryCountingLocationEvents appLogicEventHandler)
        {
            // The location screen for inventory counting is plain. Warehouse and bin codes appear
            // only on the next screen's constructor.
            Screens.InventoryCountingLocationScreen inventoryCountingLocationScreen = new TalviVel.Screens.InventoryCountingLocationScreen();
            inventoryCountingLocationScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(inventoryCountingLocationScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewInventoryCountingQuantitiesScreen(InventoryCountingQuantitiesEvents appLogicEventHandler, string warehouseCode, string binCode)
        {
            // warehouseCode and binCode are forwarded to the constructor without checks. Null or
            // empty values reach the screen exactly as the caller passed them.
            Screens.InventoryCountingQuantitiesScreen inventoryCountingQuantitiesScreen = new TalviVel.Screens.InventoryCountingQuantitiesScreen(warehouseCode, binCode);
            inventoryCountingQuantitiesScreen.AppLogicEventHandler = appLogicEventHandler;
            // Unlike the quick-count quantities builder below, nothing is triggered after
            // registration, so no reload event is raised from here.
            this.MainForm.RegisterScreen(inventoryCountingQuantitiesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewQuickInventoryCountingScreen(QuickInventoryCountingEvents appLogicEventHandler)
        {
            // The quick inventory counting header screen mirrors the ordinary counting header: no
            // arguments, plain pattern.
            Screens.QuickInventoryCountingScreen quickInventoryCountingScreen = new TalviVel.Screens.QuickInventoryCountingScreen();
            quickInventoryCountingScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(quickInventoryCountingScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewQuickInventoryCountingLocationScreen(QuickInventoryCountingLocationEvents appLogicEventHandler)
        {
            // The quick counting location screen is built like its ordinary counterpart, with only
            // the handler attached.
            Screens.QuickInventoryCountingLocationScreen quickInventoryCountingLocationScreen = new TalviVel.Screens.QuickInventoryCountingLocationScreen();
            quickInventoryCountingLocationScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(quickInventoryCountingLocationScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewQuickInventoryCountingQuantitiesScreen(QuickInventoryCountingQuantitiesEvents appLogicEventHandler, string warehouseCode, string binCode)
        {
            // Takes the same warehouse and bin codes as the ordinary counting quantities screen,
            // in the same order, and passes them through unchanged.
            Screens.QuickInventoryCountingQuantitiesScreen quickInventoryCountingQuantitiesScreen = new TalviVel.Screens.QuickInventoryCountingQuantitiesScreen(warehouseCode, binCode);
            quickInventoryCountingQuantitiesScreen.AppLogicEventHandler = appLogicEventHandler;
            // Registration must come before the reload call on the next line, so the reload runs
            // on a screen the form already holds.
            this.MainForm.RegisterScreen(quickInventoryCountingQuantitiesScreen);
            // This raises OnReload through the screen's ScreenEvents immediately after
            // registration, so the reload does not wait for user input. The ordinary counting
            // quantities builder has no such call.
            quickInventoryCountingQuantitiesScreen.ScreenEvents.OnReload();
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewIssueForProductionScreen(IssueForProductionEvents appLogicEventHandler)
        {
            // The issue for production header uses a shorter local name but the same three steps
            // as the other plain builders.
            Screens.IssueForProductionScreen issueForProduction = new TalviVel.Screens.IssueForProductionScreen();
            issueForProduction.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(issueForProduction);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewIssueForProductionLinesScreen(IssueForProductionLinesEvents appLogicEventHandler)
        {
            // The issue for production lines screen is plain, with no ArrangeControls call.
            Screens.IssueForProductionLinesScreen issueForProductionLinesScreen = new TalviVel.Screens.IssueForProductionLinesScreen();
            issueForProductionLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(issueForProductionLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewIssueForProductionQuantitiesNormalScreen(IssueForProductionQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The first of the three issue for production quantities builders. hasTotalQuantity is
            // set as a property before registration.
            Screens.IssueForProductionQuantitiesNormalScreen issueForProductionQuantitiesNormalScreen = new TalviVel.Screens.IssueForProductionQuantitiesNormalScreen();
            issueForProductionQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            issueForProductionQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(issueForProductionQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewIssueForProductionQuantitiesBatchScreen(IssueForProductionQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant matches the normal one apart from screen class and handler type.
            Screens.IssueForProductionQuantitiesBatchScreen issueForProductionQuantitiesBatchScreen = new TalviVel.Screens.IssueForProductionQuantitiesBatchScreen();
            issueForProductionQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            issueForProductionQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(issueForProductionQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewIssueForProductionQuantitiesSerialScreen(IssueForProductionQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant keeps the same order, so the flag is always in place by the time
            // RegisterScreen runs.
            Screens.IssueForProductionQuantitiesSerialScreen issueForProductionQuantitiesSerialScreen = new TalviVel.Screens.IssueForProductionQuantitiesSerialScreen();
            issueForProductionQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            issueForProductionQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(issueForProductionQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewItemSelectionScreen(ItemSelectionEvents appLogicEventHandler, bool isDocFilter)
        {
            // This overload builds the item selection screen from the isDocFilter flag. The other
            // overload below builds it from a list of items instead.
            Screens.ItemSelectionScreen itemSelectionScreen = new TalviVel.Screens.ItemSelectionScreen(isDocFilter);
            itemSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(itemSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewItemSelectionScreen(ItemSelectionEvents appLogicEventHandler, List<Item> items)
        {
            // Chosen when the second argument is a List<Item>. The list reference goes to the
            // constructor, and the factory neither copies nor checks it, so a null or empty list
            // reaches the screen as given.
            Screens.ItemSelectionScreen itemSelectionScreen = new TalviVel.Screens.ItemSelectionScreen(items);
            itemSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(itemSelectionScreen);
        }
        

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPackingScreen(PackingEvents appLogicEventHandler)
        {
            // The packing header screen is plain, and its lines and quantities screens follow.
            Screens.PackingScreen packingScreen = new TalviVel.Screens.PackingScreen();
            packingScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(packingScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPackingLinesScreen(PackingLinesEvents appLogicEventHandler)
        {
            // The packing lines screen takes only its handler.
            Screens.PackingLinesScreen packingLinesScreen = new TalviVel.Screens.PackingLinesScreen();
            packingLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(packingLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPackingQuantitiesScreen(PackingQuantitiesEvents appLogicEventHandler)
        {
            // Unlike most quantities builders in this file, packing quantities receives no
            // hasTotalQuantity flag. It is built and registered with its handler alone.
            Screens.PackingQuantitiesScreen packingQuantitiesScreen = new TalviVel.Screens.PackingQuantitiesScreen();
            packingQuantitiesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(packingQuantitiesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingScreen(PickingEvents appLogicEventHandler)
        {
            // The picking header screen is plain and takes no options.
            Screens.PickingScreen pickingScreen = new TalviVel.Screens.PickingScreen();
            pickingScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingLinesScreen(PickingLinesEvents appLogicEventHandler)
        {
            // The picking lines screen also follows the plain pattern.
            Screens.PickingLinesScreen pickingLinesScreen = new TalviVel.Screens.PickingLinesScreen();
            pickingLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingLinesPickNormalScreen(PickingLinesPickNormalEvents appLogicEventHandler)
        {
            // The pick screens for normal, batch and serial lines take no hasTotalQuantity, unlike
            // the quantities screens of other flows.
            Screens.PickingLinesPickNormalScreen pickingLinesPickNormalScreen = new TalviVel.Screens.PickingLinesPickNormalScreen();
            pickingLinesPickNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingLinesPickNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingLinesPickBatchScreen(PickingLinesPickBatchEvents appLogicEventHandler)
        {
            // The batch pick screen is built the same way as the normal one. Only the screen class
            // and handler type differ.
            Screens.PickingLinesPickBatchScreen pickingLinesPickBatchScreen = new TalviVel.Screens.PickingLinesPickBatchScreen();
            pickingLinesPickBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingLinesPickBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingLinesPickSerialScreen(PickingLinesPickSerialEvents appLogicEventHandler)
        {
            // The serial pick screen completes the three pick variants with the same steps.
            Screens.PickingLinesPickSerialScreen pickingLinesPickSerialScreen = new TalviVel.Screens.PickingLinesPickSerialScreen();
            pickingLinesPickSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingLinesPickSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPickingTransferTargetSelectionScreen(PickingTransferTargetSelectionEvents appLogicEventHandler)
        {
            // The transfer target selection screen for picking takes only its handler, and nothing
            // runs after registration.
            Screens.PickingTransferTargetSelectionScreen pickingTransferTargetSelectionScreen = new TalviVel.Screens.PickingTransferTargetSelectionScreen();
            pickingTransferTargetSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(pickingTransferTargetSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPrintLocationLabelsScreen(PrintLocationLabelsEvents appLogicEventHandler)
        {
            // The location label printing screen is plain. The item label screens that follow
            // share a single screen class with a type argument.
            Screens.PrintLocationLabelsScreen printLocationLabelsScreen = new TalviVel.Screens.PrintLocationLabelsScreen();
            printLocationLabelsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(printLocationLabelsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="itemCode"></param>
        /// <param name="itemName"></param>
        /// <param name="quantity"></param>
        /// <param name="uom"></param>
        public void NewPrintLabelsNormalScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, decimal quantity, string uom)
        {
            // All three label builders construct the same PrintLabelsScreen. The normal variant
            // passes ItemType.Normal and empty strings for both the batch and serial positions.
            Screens.PrintLabelsScreen printLabelsScreen = new TalviVel.Screens.PrintLabelsScreen(itemCode, itemName, ItemType.Normal, String.Empty, String.Empty, quantity, uom);
            printLabelsScreen.AppLogicEventHandler = appLogicEventHandler;
            // Registration is the same for all three label variants. Only the constructor
            // arguments tell them apart.
            this.MainForm.RegisterScreen(printLabelsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="itemCode"></param>
        /// <param name="itemName"></param>
        /// <param name="batchNumber"></param>
        /// <param name="quantity"></param>
        /// <param name="uom"></param>
        public void NewPrintLabelsBatchScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, string batchNumber, decimal quantity, string uom)
        {
            // Worked example: ("A1", "Bolt", "B-7", 5, "pcs") becomes new PrintLabelsScreen("A1",
            // "Bolt", ItemType.Batch, "B-7", String.Empty, 5, "pcs"). The serial slot is always
            // empty here.
            Screens.PrintLabelsScreen printLabelsScreen = new TalviVel.Screens.PrintLabelsScreen(itemCode, itemName, ItemType.Batch, batchNumber, String.Empty, quantity, uom);
            printLabelsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(printLabelsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="itemCode"></param>
        /// <param name="itemName"></param>
        /// <param name="serialNumber"></param>
        /// <param name="quantity"></param>
        /// <param name="uom"></param>
        public void NewPrintLabelsSerialScreen(PrintLabelsEvents appLogicEventHandler, string itemCode, string itemName, string serialNumber, decimal quantity, string uom)
        {
            // For serials the batch slot is String.Empty and the serial number takes the sixth
            // position. The quantity is forwarded as given, and no check here ties it to the
            // serial number.
            Screens.PrintLabelsScreen printLabelsScreen = new TalviVel.Screens.PrintLabelsScreen(itemCode, itemName, ItemType.Serial, String.Empty, serialNumber, quantity, uom);
            printLabelsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(printLabelsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewPrinterSelectionScreen(PrinterSelectionEvents appLogicEventHandler)
        {
            // The printer selection screen is plain and takes no options.
            Screens.PrinterSelectionScreen printerSelectionScreen = new TalviVel.Screens.PrinterSelectionScreen();
            printerSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(printerSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewQueryStocksScreen(QueryStocksEvents appLogicEventHandler)
        {
            // The stock query screen uses QueryStocksEvents. The same handler type is accepted by
            // NewStockInfoScreen further down.
            Screens.QueryStocksScreen queryStocksScreen = new TalviVel.Screens.QueryStocksScreen();
            queryStocksScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(queryStocksScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="batchNumber"></param>
        public void NewQueryStocksBatchScreen(QueryBatchStocksEvents appLogicEventHandler, string batchNumber, bool selectionEnabled)
        {
            // batchNumber and selectionEnabled go to the constructor in that order, without
            // checks.
            Screens.QueryBatchStocksScreen queryBatchStocksScreen = new TalviVel.Screens.QueryBatchStocksScreen(batchNumber, selectionEnabled);
            queryBatchStocksScreen.AppLogicEventHandler = appLogicEventHandler;
            // The screen is registered before the reload call, so the form already holds it when
            // the reload event fires.
            this.MainForm.RegisterScreen(queryBatchStocksScreen);
            // This raises OnReload_Pressed with false straight after registration, so the batch
            // stock query starts without a user action. The serial builder calls the parameterless
            // form.
            queryBatchStocksScreen.ScreenEvents.OnReload_Pressed(false);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="serialNumber"></param>
        public void NewQueryStocksSerialScreen(QuerySerialStocksEvents appLogicEventHandler, string serialNumber)
        {
            // Only the serial number is passed to the constructor. There is no selectionEnabled
            // flag, unlike the batch stock query builder.
            Screens.QuerySerialStocksScreen querySerialStocksScreen = new TalviVel.Screens.QuerySerialStocksScreen(serialNumber);
            querySerialStocksScreen.AppLogicEventHandler = appLogicEventHandler;
            // Registration before the reload, as in the batch variant.
            this.MainForm.RegisterScreen(querySerialStocksScreen);
            // The parameterless OnReload_Pressed runs right after registration, so the serial
            // stock query also starts on its own.
            querySerialStocksScreen.ScreenEvents.OnReload_Pressed();
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSurveyScreen(SurveyEvents appLogicEventHandler)
        {
            // The survey screen is plain, with handler only.
            Screens.SurveyScreen surveyScreen = new TalviVel.Screens.SurveyScreen();
            surveyScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(surveyScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewNewsScreen(NewsEvents appLogicEventHandler)
        {
            // The news screen is plain. Like the survey screen, it carries no flags or
            // post-registration actions.
            Screens.NewsScreen newsScreen = new TalviVel.Screens.NewsScreen();
            newsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(newsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptFromProductionScreen(ReceiptFromProductionEvents appLogicEventHandler)
        {
            // The receipt from production header screen is the only screen on which the factory
            // calls SetDataRepeaterFocusChanged.
            Screens.ReceiptFromProductionScreen receiptFromProductionScreen = new TalviVel.Screens.ReceiptFromProductionScreen();
            receiptFromProductionScreen.AppLogicEventHandler = appLogicEventHandler;
            // This runs after the handler is set and before RegisterScreen, so the focus-change
            // setup is in place before the form receives the screen.
            receiptFromProductionScreen.SetDataRepeaterFocusChanged();
            this.MainForm.RegisterScreen(receiptFromProductionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptFromProductionQuantitiesNormalScreen(ReceiptFromProductionQuantitiesNormalEvents appLogicEventHandler)
        {
            // Receipt from production quantities screens take no hasTotalQuantity, unlike the
            // by-products and most other quantities screens.
            Screens.ReceiptFromProductionQuantitiesNormalScreen receiptFromProductionQuantitiesNormalScreen = new TalviVel.Screens.ReceiptFromProductionQuantitiesNormalScreen();
            receiptFromProductionQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;           
            this.MainForm.RegisterScreen(receiptFromProductionQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptFromProductionQuantitiesBatchScreen(ReceiptFromProductionQuantitiesBatchEvents appLogicEventHandler)
        {
            // The batch variant is built with its handler alone, the same as the normal one.
            Screens.ReceiptFromProductionQuantitiesBatchScreen receiptFromProductionQuantitiesBatchScreen = new TalviVel.Screens.ReceiptFromProductionQuantitiesBatchScreen();
            receiptFromProductionQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(receiptFromProductionQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptFromProductionQuantitiesSerialScreen(ReceiptFromProductionQuantitiesSerialEvents appLogicEventHandler)
        {
            // The serial variant follows the same handler-only steps.
            Screens.ReceiptFromProductionQuantitiesSerialScreen receiptFromProductionQuantitiesSerialScreen = new TalviVel.Screens.ReceiptFromProductionQuantitiesSerialScreen();
            receiptFromProductionQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(receiptFromProductionQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptByProductsScreen(ReceiptByProductsEvents appLogicEventHandler)
        {
            // The by-products receipt header screen is plain.
            Screens.ReceiptByProductsScreen receiptByProductsScreen = new TalviVel.Screens.ReceiptByProductsScreen();
            receiptByProductsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(receiptByProductsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReceiptByProductsLinesScreen(ReceiptByProductsLinesEvents appLogicEventHandler)
        {
            // The by-products lines screen is plain, with no layout call before registering.
            Screens.ReceiptByProductsLinesScreen receiptByProductsLinesScreen = new TalviVel.Screens.ReceiptByProductsLinesScreen();
            receiptByProductsLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(receiptByProductsLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReceiptByProductsQuantitiesNormalScreen(ReceiptByProductsQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // Unlike receipt from production, the by-products quantities screens do take
            // hasTotalQuantity, which is set before registration.
            Screens.ReceiptByProductsQuantitiesNormalScreen receiptByProductsQuantitiesNormalScreen = new TalviVel.Screens.ReceiptByProductsQuantitiesNormalScreen();
            receiptByProductsQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            receiptByProductsQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(receiptByProductsQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReceiptByProductsQuantitiesBatchScreen(ReceiptByProductsQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch by-products quantities screen sets the flag the same way as the normal
            // one.
            Screens.ReceiptByProductsQuantitiesBatchScreen receiptByProductsQuantitiesBatchScreen = new TalviVel.Screens.ReceiptByProductsQuantitiesBatchScreen();
            receiptByProductsQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            receiptByProductsQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(receiptByProductsQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReceiptByProductsQuantitiesSerialScreen(ReceiptByProductsQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant completes the by-products trio with the same order of steps.
            Screens.ReceiptByProductsQuantitiesSerialScreen receiptByProductsQuantitiesSerialScreen = new TalviVel.Screens.ReceiptByProductsQuantitiesSerialScreen();
            receiptByProductsQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            receiptByProductsQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;            
            this.MainForm.RegisterScreen(receiptByProductsQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReturnComponentsScreen(ReturnComponentsEvents appLogicEventHandler)
        {
            // The return components header screen is plain.
            Screens.ReturnComponentsScreen returnComponentsScreen = new TalviVel.Screens.ReturnComponentsScreen();
            returnComponentsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(returnComponentsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewReturnComponentsLinesScreen(ReturnComponentsLinesEvents appLogicEventHandler)
        {
            // The return components lines screen takes only its handler.
            Screens.ReturnComponentsLinesScreen returnComponentsLinesScreen = new TalviVel.Screens.ReturnComponentsLinesScreen();
            returnComponentsLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(returnComponentsLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReturnComponentsQuantitiesNormalScreen(ReturnComponentsQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The return components quantities screens receive hasTotalQuantity as a property
            // before RegisterScreen, like the issue for production ones.
            Screens.ReturnComponentsQuantitiesNormalScreen returnComponentsQuantitiesNormalScreen = new TalviVel.Screens.ReturnComponentsQuantitiesNormalScreen();
            returnComponentsQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            returnComponentsQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(returnComponentsQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReturnComponentsQuantitiesBatchScreen(ReturnComponentsQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant follows the normal one line for line.
            Screens.ReturnComponentsQuantitiesBatchScreen returnComponentsQuantitiesBatchScreen = new TalviVel.Screens.ReturnComponentsQuantitiesBatchScreen();
            returnComponentsQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            returnComponentsQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(returnComponentsQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewReturnComponentsQuantitiesSerialScreen(ReturnComponentsQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant keeps the same argument and the same order of steps.
            Screens.ReturnComponentsQuantitiesSerialScreen returnComponentsQuantitiesSerialScreen = new TalviVel.Screens.ReturnComponentsQuantitiesSerialScreen();
            returnComponentsQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            returnComponentsQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(returnComponentsQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSalesIssueScreen(SalesIssueEvents appLogicEventHandler)
        {
            // The sales issue header screen is plain, and a details screen sits between it and the
            // lines screen in this file.
            Screens.SalesIssueScreen salesIssueScreen = new TalviVel.Screens.SalesIssueScreen();
            salesIssueScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesIssueScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSalesIssueDetailsScreen(SalesIssueDetailsEvents appLogicEventHandler)
        {
            // The sales issue details screen takes only its handler. No data is passed in from the
            // factory.
            Screens.SalesIssueDetailsScreen salesIssueDetailsScreen = new TalviVel.Screens.SalesIssueDetailsScreen();
            salesIssueDetailsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesIssueDetailsScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSalesIssueLinesScreen(SalesIssueLinesEvents appLogicEventHandler)
        {
            // The sales issue lines screen is plain, with no ArrangeControls call.
            Screens.SalesIssueLinesScreen salesIssueLinesScreen = new TalviVel.Screens.SalesIssueLinesScreen();
            salesIssueLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesIssueLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSalesIssueARReserveInvoiceLinesScreen(SalesIssueARReserveInvoiceLinesEvents appLogicEventHandler)
        {
            // Unlike the goods receipt PO reserve invoice lines builder, this AR reserve invoice
            // lines screen is registered without calling ArrangeControls first.
            Screens.SalesIssueARReserveInvoiceLinesScreen salesIssueARReserveInvoiceLinesScreen = new TalviVel.Screens.SalesIssueARReserveInvoiceLinesScreen();
            salesIssueARReserveInvoiceLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesIssueARReserveInvoiceLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesIssueQuantitiesNormalScreen(SalesIssueQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The first sales issue quantities builder. hasTotalQuantity is set as a property
            // before registration.
            Screens.SalesIssueQuantitiesNormalScreen salesIssueQuantitiesNormalScreen = new TalviVel.Screens.SalesIssueQuantitiesNormalScreen();
            salesIssueQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            salesIssueQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesIssueQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesIssueQuantitiesBatchScreen(SalesIssueQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant handles the flag exactly as the normal one does.
            Screens.SalesIssueQuantitiesBatchScreen salesIssueQuantitiesBatchScreen = new TalviVel.Screens.SalesIssueQuantitiesBatchScreen();
            salesIssueQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            salesIssueQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesIssueQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesIssueQuantitiesSerialScreen(SalesIssueQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant is the same, completing the three sales issue quantities screens.
            Screens.SalesIssueQuantitiesSerialScreen salesIssueQuantitiesSerialScreen = new TalviVel.Screens.SalesIssueQuantitiesSerialScreen();
            salesIssueQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            salesIssueQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesIssueQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="salesReturnType"></param>
        public void NewSalesReturnScreen(SalesReturnEvents appLogicEventHandler, SalesReturnType salesReturnType)
        {
            // salesReturnType is passed to the constructor of every sales return screen built
            // here: header, lines and the three quantities variants.
            Screens.SalesReturnScreen salesReturnScreen = new TalviVel.Screens.SalesReturnScreen(salesReturnType);
            salesReturnScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesReturnScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="salesReturnType"></param>
        public void NewSalesReturnLinesScreen(SalesReturnLinesEvents appLogicEventHandler, SalesReturnType salesReturnType)
        {
            // The lines screen receives the same salesReturnType as the header screen. The factory
            // does not keep the value, so each call must pass it again.
            Screens.SalesReturnLinesScreen salesReturnLinesScreen = new TalviVel.Screens.SalesReturnLinesScreen(salesReturnType);
            salesReturnLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(salesReturnLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="salesReturnType"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesReturnQuantitiesNormalScreen(SalesReturnQuantitiesNormalEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            // salesReturnType goes to the constructor and hasTotalQuantity to a property. For
            // example, (handler, type, true) constructs with type and then sets the flag to true.
            Screens.SalesReturnQuantitiesNormalScreen salesReturnQuantitiesNormalScreen = new TalviVel.Screens.SalesReturnQuantitiesNormalScreen(salesReturnType);
            salesReturnQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            salesReturnQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesReturnQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="salesReturnType"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesReturnQuantitiesBatchScreen(SalesReturnQuantitiesBatchEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            // The batch variant has the same argument order and the same constructor-then-property
            // order as the normal sales return quantities builder.
            Screens.SalesReturnQuantitiesBatchScreen salesReturnQuantitiesBatchScreen = new TalviVel.Screens.SalesReturnQuantitiesBatchScreen(salesReturnType);
            salesReturnQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            salesReturnQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesReturnQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="salesReturnType"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSalesReturnQuantitiesSerialScreen(SalesReturnQuantitiesSerialEvents appLogicEventHandler, SalesReturnType salesReturnType, bool hasTotalQuantity)
        {
            // The serial variant completes the set. The return type always travels through the
            // constructor, never as a property.
            Screens.SalesReturnQuantitiesSerialScreen salesReturnQuantitiesSerialScreen = new TalviVel.Screens.SalesReturnQuantitiesSerialScreen(salesReturnType);
            salesReturnQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            salesReturnQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(salesReturnQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreditNoteScreen(CreditNoteEvents appLogicEventHandler)
        {
            // The credit note header screen is plain.
            Screens.CreditNoteScreen creditNoteScreen = new TalviVel.Screens.CreditNoteScreen();
            creditNoteScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(creditNoteScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewCreditNoteLinesScreen(CreditNoteLinesEvents appLogicEventHandler)
        {
            // The credit note lines screen is plain and takes only its handler.
            Screens.CreditNoteLinesScreen creditNoteLinesScreen = new TalviVel.Screens.CreditNoteLinesScreen();
            creditNoteLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(creditNoteLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreditNoteQuantitiesNormalScreen(CreditNoteQuantitiesNormalEvents appLogicEventHandler,bool hasTotalQuantity)
        {
            // The credit note quantities builders take hasTotalQuantity and set it before
            // RegisterScreen, like the other flag-carrying quantities builders.
            Screens.CreditNoteQuantitiesNormalScreen creditNoteQuantitiesNormalScreen = new TalviVel.Screens.CreditNoteQuantitiesNormalScreen();
            creditNoteQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            creditNoteQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(creditNoteQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreditNoteQuantitiesSerialScreen(CreditNoteQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant is declared before the batch one here. The order has no effect,
            // because each builder stands alone.
            Screens.CreditNoteQuantitiesSerialScreen creditNoteQuantitiesSerialScreen = new TalviVel.Screens.CreditNoteQuantitiesSerialScreen();
            creditNoteQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            creditNoteQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(creditNoteQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewCreditNoteQuantitiesBatchScreen(CreditNoteQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch credit note quantities screen uses the same steps as its normal and serial
            // siblings.
            Screens.CreditNoteQuantitiesBatchScreen creditNoteQuantitiesBatchScreen = new TalviVel.Screens.CreditNoteQuantitiesBatchScreen();
            creditNoteQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            creditNoteQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(creditNoteQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="isBatchTransfer"></param>
        public void NewSOTransferScreen(SOTransferEvents appLogicEventHandler, bool isBatchTransfer)
        {
            // isBatchTransfer goes to the constructor of the sales order transfer header. The
            // factory only forwards it and does not pick a different lines builder itself.
            Screens.SOTransferScreen soTransferScreen = new TalviVel.Screens.SOTransferScreen(isBatchTransfer);
            soTransferScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(soTransferScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSOTransferLinesScreen(SOTransferLinesEvents appLogicEventHandler)
        {
            // The ordinary SO transfer lines screen. Callers choose between this builder and the
            // batch transfer lines builder below.
            Screens.SOTransferLinesScreen soTransferLinesScreen = new TalviVel.Screens.SOTransferLinesScreen();
            soTransferLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(soTransferLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSOBatchTransferLinesScreen(SOBatchTransferLinesEvents appLogicEventHandler)
        {
            // The batch transfer lines screen for sales orders. Like the ordinary lines screen, it
            // is registered without ArrangeControls.
            Screens.SOBatchTransferLinesScreen soBatchTransferLinesScreen = new TalviVel.Screens.SOBatchTransferLinesScreen();
            soBatchTransferLinesScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(soBatchTransferLinesScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSOTransferQuantitiesNormalScreen(SOTransferQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The SO transfer quantities builders set hasTotalQuantity as a property before
            // registration.
            Screens.SOTransferQuantitiesNormalScreen soTransferQuantitiesNormalScreen = new TalviVel.Screens.SOTransferQuantitiesNormalScreen();
            soTransferQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            soTransferQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(soTransferQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSOTransferQuantitiesBatchScreen(SOTransferQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant matches the normal one apart from screen class and handler type.
            Screens.SOTransferQuantitiesBatchScreen soTransferQuantitiesBatchScreen = new TalviVel.Screens.SOTransferQuantitiesBatchScreen();
            soTransferQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            soTransferQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(soTransferQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewSOTransferQuantitiesSerialScreen(SOTransferQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant completes the SO transfer quantities trio.
            Screens.SOTransferQuantitiesSerialScreen soTransferQuantitiesSerialScreen = new TalviVel.Screens.SOTransferQuantitiesSerialScreen();
            soTransferQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            soTransferQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            this.MainForm.RegisterScreen(soTransferQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="warehouse"></param>
        /// <param name="binLocation"></param>
        /// <param name="itemCode"></param>
        /// <param name="batch"></param>
        public void NewStockInfoScreen(QueryStocksEvents appLogicEventHandler, string warehouse, string binLocation, string itemCode, string batch, bool selectionEnabled, bool batchSelectionEnabled)
        {
            // All six arguments are forwarded to the constructor in the order received: warehouse,
            // bin location, item code, batch, then the two selection flags. None is checked here.
            Screens.StockInfoScreen stockInfoScreen = new TalviVel.Screens.StockInfoScreen(warehouse, binLocation, itemCode, batch, selectionEnabled, batchSelectionEnabled);
            // The handler type is QueryStocksEvents, the same one NewQueryStocksScreen takes, so
            // one handler type serves both the stock query and the stock info screens.
            stockInfoScreen.AppLogicEventHandler = appLogicEventHandler;
            // Registration has to come before validation, so ValidateData runs on a screen the
            // form already holds.
            this.MainForm.RegisterScreen(stockInfoScreen);
            // Validation runs immediately after registration, so the arguments from the
            // constructor are checked as soon as the screen is registered, with no user input
            // needed first.
            stockInfoScreen.ValidateData();
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewTransferStocksScreen(TransferStocksEvents appLogicEventHandler)
        {
            // The transfer stocks screen is plain and takes no options.
            Screens.TransferStocksScreen transferStocksScreen = new TalviVel.Screens.TransferStocksScreen();
            transferStocksScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(transferStocksScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewTransferStocksMassScreen(TransferStocksMassEvents appLogicEventHandler)
        {
            // The mass transfer screen is a separate class and builder, with the same plain steps.
            Screens.TransferStocksMassScreen transferStocksMassScreen = new TalviVel.Screens.TransferStocksMassScreen();
            transferStocksMassScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(transferStocksMassScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBatchTransferScreen(BatchTransferEvents appLogicEventHandler)
        {
            // The batch transfer header screen is plain.
            Screens.BatchTransferScreen batchTransferScreen = new TalviVel.Screens.BatchTransferScreen();
            batchTransferScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(batchTransferScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewBatchTransferDetailsScreen(BatchTransferDetailsEvents appLogicEventHandler)
        {
            // The batch transfer details screen takes only its handler.
            Screens.BatchTransferDetailsScreen batchTransferDetailsScreen = new TalviVel.Screens.BatchTransferDetailsScreen();
            batchTransferDetailsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(batchTransferDetailsScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewSOBatchTransferDetailsScreen(SOBatchTransferDetailsEvents appLogicEventHandler)
        {
            // The sales order batch transfer details screen is separate from the plain batch
            // transfer details screen, but it is built the same way.
            Screens.SOBatchTransferDetailsScreen soBatchTransferDetailsScreen = new TalviVel.Screens.SOBatchTransferDetailsScreen();
            soBatchTransferDetailsScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(soBatchTransferDetailsScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewTransferStocksQuantitiesNormalScreen(TransferStocksQuantitiesNormalEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The transfer stocks quantities builders are the only ones that read a property of
            // the handler before attaching it.
            Screens.TransferStocksQuantitiesNormalScreen transferStocksQuantitiesNormalScreen = new TalviVel.Screens.TransferStocksQuantitiesNormalScreen();
            // A null handler would throw on this line, before anything is registered. When
            // IsFromTransferRequest is false, the screen keeps whatever Name its constructor gave
            // it.
            if (appLogicEventHandler.IsFromTransferRequest)
            {
                // Worked example: with IsFromTransferRequest true, this screen reaches
                // RegisterScreen under the name TransferStockRequestsQuantitiesNormalScreen
                // instead of its default.
                transferStocksQuantitiesNormalScreen.Name = "TransferStockRequestsQuantitiesNormalScreen";
            }
            
            // The handler is attached after any rename, so the screen's Name is already settled
            // when the handler is set.
            transferStocksQuantitiesNormalScreen.AppLogicEventHandler = appLogicEventHandler;
            // hasTotalQuantity is set last before registration, as in the other quantities
            // builders.
            transferStocksQuantitiesNormalScreen.HasTotalQuantity = hasTotalQuantity;
            // Because the rename happens before this call, the form receives the screen with its
            // final name from the start.
            this.MainForm.RegisterScreen(transferStocksQuantitiesNormalScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewTransferStocksQuantitiesBatchScreen(TransferStocksQuantitiesBatchEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The batch variant applies the same conditional rename with its own name.
            Screens.TransferStocksQuantitiesBatchScreen transferStocksQuantitiesBatchScreen = new TalviVel.Screens.TransferStocksQuantitiesBatchScreen();
            // As in the normal variant, the flag is read from the handler before it is attached,
            // so the handler must not be null.
            if (appLogicEventHandler.IsFromTransferRequest)
            {
                // Uses the same naming scheme with Batch in place of Normal, so each of the three
                // variants gets a distinct alternative name.
                transferStocksQuantitiesBatchScreen.Name = "TransferStockRequestsQuantitiesBatchScreen";
            }
            // The handler is attached after the rename, in the same order as the normal variant.
            transferStocksQuantitiesBatchScreen.AppLogicEventHandler = appLogicEventHandler;
            transferStocksQuantitiesBatchScreen.HasTotalQuantity = hasTotalQuantity;
            // Registered with the name set above. When the flag is false, the constructor's name
            // is used.
            this.MainForm.RegisterScreen(transferStocksQuantitiesBatchScreen);
        }

        /// <summary>
        /// IScreenFactory - Stocks Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        /// <param name="hasTotalQuantity"></param>
        public void NewTransferStocksQuantitiesSerialScreen(TransferStocksQuantitiesSerialEvents appLogicEventHandler, bool hasTotalQuantity)
        {
            // The serial variant completes the three screens that can be renamed for transfer
            // requests.
            Screens.TransferStocksQuantitiesSerialScreen transferStocksQuantitiesSerialScreen = new TalviVel.Screens.TransferStocksQuantitiesSerialScreen();
            // The same check on the handler as the normal and batch variants, in the same place
            // before attachment.
            if (appLogicEventHandler.IsFromTransferRequest)
            {
                // Serial is the third alternative name. Each of the three uses the same prefix and
                // differs only in the item-type word.
                transferStocksQuantitiesSerialScreen.Name = "TransferStockRequestsQuantitiesSerialScreen";
            }
            // The handler is attached after any rename, as in the two sibling builders.
            transferStocksQuantitiesSerialScreen.AppLogicEventHandler = appLogicEventHandler;
            transferStocksQuantitiesSerialScreen.HasTotalQuantity = hasTotalQuantity;
            // Registration comes after the name, handler and flag are all set.
            this.MainForm.RegisterScreen(transferStocksQuantitiesSerialScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewTransferStockRequestScreen(TransferStockRequestEvents appLogicEventHandler)
        {
            // The transfer stock request header screen is plain.
            Screens.TransferStockRequestScreen transferStockRequestScreen = new TalviVel.Screens.TransferStockRequestScreen();
            transferStockRequestScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(transferStockRequestScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewTransferStockRequestLineScreen(TransferStockRequestLineEvents appLogicEventHandler)
        {
            // The transfer stock request line screen is one of the few builders that arrange
            // controls in the factory.
            Screens.TransferStockRequestLineScreen transferStockRequestLineScreen = new TalviVel.Screens.TransferStockRequestLineScreen();
            transferStockRequestLineScreen.AppLogicEventHandler = appLogicEventHandler;
            // ArrangeControls runs after the handler is set and before registration, the same
            // order as the PO lines builders.
            transferStockRequestLineScreen.ArrangeControls();
            this.MainForm.RegisterScreen(transferStockRequestLineScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewUoMSelectionScreen(UoMSelectionEvents appLogicEventHandler)
        {
            // The unit of measure selection screen is plain.
            Screens.UoMSelectionScreen uomSelectionScreen = new TalviVel.Screens.UoMSelectionScreen();
            uomSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(uomSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewWarehouseSelectionScreen(WarehouseSelectionEvents appLogicEventHandler, bool isTargetWarehouse, bool onlyNonBinManaged)
        {
            // Both flags go to the constructor in the order received: isTargetWarehouse first,
            // then onlyNonBinManaged. Swapping them at a call site would not be caught, because
            // both are bool.
            Screens.WarehouseSelectionScreen warehouseSelectionScreen = new TalviVel.Screens.WarehouseSelectionScreen(isTargetWarehouse, onlyNonBinManaged);
            warehouseSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(warehouseSelectionScreen);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewLockBinLocationScreen(LockBinLocationEvents appLogicEventHandler)
        {
            // The bin location lock screen is plain.
            Screens.LockBinLocationScreen lockBinLocationScreen = new TalviVel.Screens.LockBinLocationScreen();
            lockBinLocationScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(lockBinLocationScreen);
        }

        /// <summary>
        /// IScreenFactory New Screen - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewFolioNumberingScreen(FolioNumberingEvents appLogicEventHandler, MobileTransactionParameters transactionParameters)
        {
            // This is the only builder that passes the handler to the constructor instead of the
            // AppLogicEventHandler property. transactionParameters goes in the same way, with no
            // null checks in the factory.
            Screens.FolioNumberingScreen folioScreen = new TalviVel.Screens.FolioNumberingScreen(appLogicEventHandler, transactionParameters);
            // No property is assigned between construction and registration, so everything the
            // folio screen needs must arrive through its constructor.
            this.MainForm.RegisterScreen(folioScreen);
        }

        /// <summary>
        /// IScreenFactory - Diagnostic Logging
        /// </summary>
        /// <param name="enable"></param>
        public void DiagnosticLoggingEnable(bool enable)
        {
            // Diagnostic logging is switched by the form alone. The factory keeps no flag of its
            // own, so the form's state is the only record of whether logging is on.
            this.MainForm.DiagnosticLoggingEnable(enable);
        }

        /// <summary>
        /// IScreenFactory - Screen Change
        /// </summary>
        /// <param name="appLogicEventHandler"></param>
        public void NewGenericSelectionScreen(GenericSelectionEvents appLogicEventHandler)
        {
            // The generic selection screen is plain and is the last builder in the file.
            Screens.GenericSelectionScreen genericSelectionScreen = new TalviVel.Screens.GenericSelectionScreen();
            genericSelectionScreen.AppLogicEventHandler = appLogicEventHandler;
            this.MainForm.RegisterScreen(genericSelectionScreen);
        }
        #endregion

        /// <summary>
        /// IScreenFactory - Previous Screen
        /// </summary>
        public string PreviousScreen
        {
            // Read-only. There is no setter, so the previous screen name can only change inside
            // the form.
            get
            {
                // Both branches return the value of the form's LastScreenName. A non-null name is
                // returned as it is, and a null one yields null.
                if (this.MainForm.LastScreenName != null)
                {
                    // The property is read twice, once for the check and once for the return. Both
                    // reads go to the form.
                    return this.MainForm.LastScreenName;
                }
                else
                {
                    // Callers must be ready for null whenever the form has no last screen name.
                    return null;
                }
            }
       }

        /// <summary>
        /// IScreenFactory - Last Key Pressed
        /// </summary>
        public int LastKeyPressed
        {
            // Read-only and uncached. Each read asks the form again, so the value follows whatever
            // the form last recorded.
            get
            {
                // The int is passed through unchanged, so its meaning and any sentinel for "no key
                // yet" are defined by the form.
                return this.MainForm.LastKeyPressed;
            }
        }
        #endregion

    }
}
