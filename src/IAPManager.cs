/*
 * Wraps Unity IAP for six product ids. Init registers the products and starts the store
 * asynchronously. OnInitialized keeps the controller, fills jiageMap with localized prices and
 * picks up the Apple extension. ProcessPurchase grants restorable items and hands each purchase to
 * buySuc; failures go to buyFail. Callers set the callbacks, call Init once, then buy through
 * OnPurchaseClicked by product id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Collections.Generic;




public class IAPManager : IStoreListener
{


    public System.Action<PurchaseEventArgs> buySuc;
    public System.Action<Product, PurchaseFailureReason> buyFail;

    private IAppleExtensions m_AppleExtensions;


    private CrossPlatformValidator validator;

    /// <summary>
    /// Maps product id to display price; each entry holds "-" from Init until OnInitialized
    /// replaces it with the store's localized price string.
    /// </summary>
    public Dictionary<string, string> jiageMap = new Dictionary<string, string>();

    public void RestoreTransaction()
    {
       
        Debug.Log("****开始恢复购买");
        
        // Must follow a successful OnInitialized, since that is the only place m_AppleExtensions
        // is assigned; the result arrives later in Restore.
        m_AppleExtensions.RestoreTransactions(Restore);
    }

    private void Restore(bool issucc)
    {
        Debug.Log("****恢复购买结构");

        if (issucc)
        {

            
            
            UITishi.CreateInstance();
            UITishi.Instance.RefreshUI( Localization.Get("Restore Purchases Successed"));
        }
        else
        {
            UITishi.CreateInstance();
            UITishi.Instance.RefreshUI(Localization.Get("Restore Purchases Failed"));
        }
    }


    /// <summary>
    /// Only products whose definition type is NonConsumable reach the grant branch; among those
    /// only ids "tili" and "double" do anything, and other ids are ignored.
    /// </summary>
    private void CheckNonConsumable(PurchaseEventArgs e)
    {
        ProductDefinition product = e.purchasedProduct.definition;
        if (product.type == ProductType.NonConsumable)
        {
            Debug.Log("****购买或恢复购买；" + product.id);
            if (product.id == "tili")
            {
                RestoreTili();
            }
            else if(product.id=="double")
            {
                RestoreDouble();
            }
            
        }
    }
    public void RestoreTili()
    {
         TiliManager.SetWuxianTili();
    }
    public void RestoreDouble()
    {
        PlayerSystem.Instance.isDoubleGold = true;
    }

    /// <summary>
    /// False from Init until OnInitialized sets it; OnInitializeFailed sets it back to false.
    /// </summary>
    public bool ReadyToPruchase { get; private set; }

    public IStoreController controller { get; private set; }
    public IExtensionProvider extensions { get; private set; }

    public void Init()
    {
        
        jiageMap["double"] = "-";
  
        jiageMap["1000_gold_coins"] = "-";
        jiageMap["10000_gold_coins"] = "-";
        jiageMap["100_dim_coins"]= "-";
        jiageMap["500_dim_coins"] = "-";
        jiageMap["tili"] = "-";

        ReadyToPruchase = false;
		var modules = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(modules);

        builder.AddProduct("double", ProductType.Consumable);

        builder.AddProduct("1000_gold_coins", ProductType.Consumable);
        builder.AddProduct("10000_gold_coins", ProductType.Consumable);

        builder.AddProduct("100_dim_coins", ProductType.Consumable);
        builder.AddProduct("500_dim_coins", ProductType.Consumable);

        builder.AddProduct("tili", ProductType.Consumable);
        

        // Returns before the store is ready; the outcome comes back through OnInitialized or
        // OnInitializeFailed on this instance.
        UnityPurchasing.Initialize(this, builder);

        Debug.Log("start init iap manager");
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        ReadyToPruchase = true;

        jiageMap["double"] = this.controller.products.WithID("double").metadata.localizedPriceString;
        jiageMap["1000_gold_coins"] = this.controller.products.WithID("1000_gold_coins").metadata.localizedPriceString;
        jiageMap["10000_gold_coins"] = this.controller.products.WithID("10000_gold_coins").metadata.localizedPriceString;
        jiageMap["100_dim_coins"] = this.controller.products.WithID("100_dim_coins").metadata.localizedPriceString;
        jiageMap["500_dim_coins"] = this.controller.products.WithID("500_dim_coins").metadata.localizedPriceString;
        jiageMap["tili"] = this.controller.products.WithID("tili").metadata.localizedPriceString;

        // A store screen already open still shows the "-" placeholders, so it is refreshed once
        // real prices exist.
        if (UIStore.Instance != null)
        {
            UIStore.Instance.RefreshMoney();
            
        }

        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogFormat("OnInitializeFailed:{0}", error.ToString());

        Debug.LogError("初始化IAP失败");
        ReadyToPruchase = false;
    }


    /// <summary>
    /// Grants run before buySuc, and returning Complete tells the store the transaction is finished
    /// now, not pending.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        CheckNonConsumable(e);

        Debug.LogFormat("ProcessPurchase:{0},type:{1}", e.purchasedProduct.definition.id, e.purchasedProduct.definition.type);

        if (buySuc != null)
        {
            Debug.Log("当购买成功      id= " + e.purchasedProduct.definition.id);
            buySuc(e);
        }

        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log("OnPurchaseFailed:" + i.definition.id);

        if (buyFail != null)
        {
            Debug.Log("****购买失败； ");
            buyFail(i, p);
        }
        
    }
    public void OnPurchaseClicked(string productId)
    {
		// Not being ready only logs an error; the purchase request is still sent to controller.
		if (!ReadyToPruchase)
		{
			Debug.LogError("!ReadyToPruchase");
		}
		Debug.Log("OnPurchaseClicked:" + productId);
        controller.InitiatePurchase(productId);


    }



}
