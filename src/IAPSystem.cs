/*
 * Base MonoBehaviour for every store backend. Subclasses override Init, Request, Purchase and
 * Restore, call the matching BEGIN helper when they start a store call, and call the END helper
 * from the store's callback. BEGIN stores the caller's action and marks the operation current. END
 * invokes that action, then the static onRequest, onPurchase or onRestore listener, then ends the
 * operation. Only one action per kind is held, so a second BEGIN before its END replaces the first
 * caller's action.
 */
using UnityEngine;

/// <summary>
/// Base Class for the IAP system that all Platform specific classes derive from
/// the final IAPSystem class is chosen at runtime and instantiated by the IAPManager
/// </summary>
public abstract class IAPSystem : MonoBehaviour 
{
    public enum Operation
    {
        None,
        Request,
        Purchase,
        Restore
    }

    /// <summary>
    /// These are static, so listeners hear operations from whichever IAPSystem instance is running.
    /// </summary>
    public static System.Action<Operation> onOperationBegan;
    public static System.Action<Operation> onOperationEnded;

    /// <summary>
    /// Holds a single value, so a Purchase begun while a Request is pending replaces Request as
    /// current.
    /// </summary>
    private IAPSystem.Operation _currentOperation;

    private System.Action<bool, string, IAP.ProductList>		_requestAction;
    private System.Action<IAP.PurchaseResult, string, IAP.Transaction> _purchaseAction;
    private System.Action<bool, string, IAP.TransactionList>	_restoreAction;

    public static System.Action<bool, string, IAP.ProductList> onRequest;
    public static System.Action<IAP.PurchaseResult, string, IAP.Transaction> onPurchase;
    public static System.Action<bool, string, IAP.TransactionList> onRestore;

    public IAPSystem.Operation currentOperation
    {
        get
        {
            return this._currentOperation;
        }
    }

    public IAPManager.Settings settings
    {
        get;
        set;
    }
	
	protected IAPSystem()
	{
		
	}
	
	protected virtual void Awake(){}

    public virtual void Init(string key) {}

    /// <summary>
    /// The defaults return false to report that nothing was started. Subclasses return true once a
    /// store call is under way.
    /// </summary>
    public virtual bool Request(string[] ids, System.Action<bool, string, IAP.ProductList> action) { return false; }

    public virtual bool Purchase(IAP.Product product, System.Action<IAP.PurchaseResult, string, IAP.Transaction> action) { return false; }

    public virtual bool Restore(System.Action<bool, string, IAP.TransactionList> action) { return false; }

    protected void INIT(string key)
    {
    }

    /// <summary>
    /// ids must not be null, because the loop enumerates it before the operation is marked as
    /// begun.
    /// </summary>
    protected void REQUEST_BEGIN(string[] ids, System.Action<bool, string, IAP.ProductList> action = null)
    {
        string t = string.Empty;
        foreach(string i in ids)
        {
            t += i;
            t += " ";
        }

        this.OnOperationBegan(Operation.Request);
        this._requestAction = action;
    }

    protected void REQUEST_END(bool success, string error, IAP.ProductList list)
    {
        // The caller's action runs before the global listener. If it throws, onRequest and
        // OnOperationEnded are skipped and Request stays current.
        if(this._requestAction != null)
        {
            this._requestAction(success, error, list);
        }

        if(onRequest != null)
        {
            onRequest(success, error, list);
        }

        this.OnOperationEnded(Operation.Request);
    }

    protected void PURCHASE_BEGIN(IAP.Product product, System.Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
    {
        this.OnOperationBegan(Operation.Purchase);
        this._purchaseAction = action;
    }

    protected void PURCHASE_END(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
    {
        if(this._purchaseAction != null)
        {
            this._purchaseAction(result, error, transaction);
        }

        if(onPurchase != null)
        {
            onPurchase(result, error, transaction);
        }

        this.OnOperationEnded(Operation.Purchase);
    }

    protected void RESTORE_BEGIN(System.Action<bool, string, IAP.TransactionList> action = null)
    {
        this.OnOperationBegan(Operation.Restore);
        this._restoreAction = action;
    }

    protected void RESTORE_END(bool success, string error, IAP.TransactionList list)
    {
        if(this._restoreAction != null)
        {
            this._restoreAction(success, error, list);
        }

        if(onRestore != null)
        {
            onRestore(success, error, list);
        }

        this.OnOperationEnded(Operation.Restore);
    }

    private void OnOperationBegan(Operation operation)
    {
        // Set before notifying, so onOperationBegan handlers already see the new operation as
        // currentOperation.
        this._currentOperation = operation;

        if(onOperationBegan != null)
        {
            onOperationBegan(operation);
        }
    }

    private void OnOperationEnded(Operation operation)
    {
        // Listeners are told before the reset below, so during onOperationEnded currentOperation
        // still reports the ending operation.
        if(onOperationEnded != null)
        {
            onOperationEnded(operation);
        }

        // A callback may already have begun the next operation, which then stays current.
        if(this._currentOperation == operation)
        {
            this._currentOperation = Operation.None;
        }
    }
}
