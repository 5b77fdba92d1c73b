using System.Collections.Generic;

/// <summary>
/// The battle resources of both sides, each kept in its own masked resource (ChaosFood,
/// OrderFood, Faith, Rage). Amounts never go below zero nor above the resource's maximum.
/// </summary>
public class ResourceStore
{
	private readonly Dictionary<EBattleResource, BattleResource> resources = new Dictionary<EBattleResource, BattleResource>();

	public ResourceStore()
	{
		resources.Add(EBattleResource.ChaosFood, new ChaosFood());
		resources.Add(EBattleResource.OrderFood, new OrderFood());
		resources.Add(EBattleResource.Faith, new Faith());
		resources.Add(EBattleResource.Rage, new Rage());
	}

	public OrderFood OrderFood
	{
		get { return (OrderFood)resources[EBattleResource.OrderFood]; }
	}

	public ChaosFood ChaosFood
	{
		get { return (ChaosFood)resources[EBattleResource.ChaosFood]; }
	}

	public Faith Faith
	{
		get { return (Faith)resources[EBattleResource.Faith]; }
	}

	public Rage Rage
	{
		get { return (Rage)resources[EBattleResource.Rage]; }
	}

	public int Get(EBattleResource resource)
	{
		return resources[resource].GetSaferInt();
	}

	public void Set(EBattleResource resource, int amount)
	{
		BattleResource stored = resources[resource];
		stored.SetUnsafeValue(System.Math.Max(0, System.Math.Min(amount, stored.GetMaxLimit())));
	}

	public void Add(EBattleResource resource, int amount)
	{
		Change(resource, amount);
	}

	/// <summary>Adds amount (a negative one takes) and returns the part actually applied.</summary>
	public int Change(EBattleResource resource, int amount)
	{
		int before = Get(resource);
		Set(resource, before + amount);
		return Get(resource) - before;
	}

	/// <summary>Takes the price when enough of its resource is there; false leaves it unpaid.</summary>
	public bool Pay(BattleResource price)
	{
		EBattleResource resource = KindOf(price);
		int amount = price.GetSaferInt();
		if (Get(resource) < amount)
		{
			return false;
		}
		Change(resource, -amount);
		return true;
	}

	public bool CanPay(BattleResource price)
	{
		return Get(KindOf(price)) >= price.GetSaferInt();
	}

	/// <summary>The stored resource of the given class (OrderFood, ChaosFood, Faith or Rage).</summary>
	public BattleResource Find(System.Type resourceType)
	{
		foreach (BattleResource resource in resources.Values)
		{
			if (resource.GetType() == resourceType)
			{
				return resource;
			}
		}
		return null;
	}

	public void Gain(BattleResource amount)
	{
		Change(KindOf(amount), amount.GetSaferInt());
	}

	private static EBattleResource KindOf(BattleResource resource)
	{
		if (resource is OrderFood)
		{
			return EBattleResource.OrderFood;
		}
		if (resource is Faith)
		{
			return EBattleResource.Faith;
		}
		if (resource is Rage)
		{
			return EBattleResource.Rage;
		}
		return EBattleResource.ChaosFood;
	}
}
