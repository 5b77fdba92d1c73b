/*
 * Derives battle numbers for buildings, warriors, spells and enchantments, such as health, damage,
 * range, cost, timings, resource yields and sides, from the constant tables under
 * Global.Consts.Battle. Values that belong to a marketplace item go through C(ZP,
 * EMarketplaceItem, EStatType), which scales them by that item's upgrade level, read from the
 * entry the constructor built for it in ItemsData. The static bcn and bco hold the side being
 * evaluated and a fallback level. When an item belongs to the other side and NetworkItemManager is
 * set, the query goes to that second instance with bcn switched for the call. The Available flags
 * and per-entry extra data are written out by GetDataString with an MD5 checksum and read back by
 * C(string).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace A	{public sealed class FJ {
#region Variables
/// <summary>
/// Side whose own upgrade levels apply. The upgrade method sets it to the item's side while it
/// delegates to NetworkItemManager, then puts back the previous value, so every instance sees the
/// same shared side during that call.
/// </summary>
public static ESide bcn;
/// <summary>
/// Upgrade level used for an item of the other side when no NetworkItemManager is set to answer for
/// it.
/// </summary>
public static int bco;
/// <summary>
/// Second instance that answers stat queries for items whose side differs from bcn. If it is null,
/// those items are scaled locally with level bco instead.
/// </summary>
private FJ networkItemManager;
/// <summary>
/// One entry per marketplace item of a building, unit, spell or enchantment type, in enum order.
/// C(string) matches saved records to entries by position, so this order must match the order
/// GetDataString wrote.
/// </summary>
private List<EJ> itemsData;
/// <summary>
/// Walks the marketplace item enum as integers from the first to the second bound, stepping by the
/// third. Building and unit items get BL entries, which carry upgrade data. Spell and enchantment
/// items get PK entries. Items of any other type get no entry, so ItemsData can be shorter than the
/// index range.
/// </summary>
public FJ(WM context){ItemsData=new List<EJ>();for(int index=XQ.C(32316);index<XQ.C(32328);index+=XQ.C(32324))
{EMarketplaceItem item=(EMarketplaceItem)index;EMarketplaceItemType itemType=Marketplace.GetMarketplaceItemType(item);switch(itemType)
{case EMarketplaceItemType.LevelObjBuilding:case EMarketplaceItemType.Unit:ItemsData.Add(new BL(context,item));break;case EMarketplaceItemType.Spell:
case EMarketplaceItemType.Enchantment:ItemsData.Add(new PK(item));break;}}
// Every default item must have an entry from the loop above. C returns null for an unknown item,
// and setting Available on that null would throw.
EMarketplaceItem[] orderItems=Global.Consts.Battle.Marketplace.OrderDefaultItems;for(int i=0;i<orderItems.Length;i+=1)
{EMarketplaceItem orderItem=orderItems[i];C(orderItem).Available=true;}
// Chaos defaults are marked the same way. An item in both default lists is simply set true twice.
EMarketplaceItem[] chaosItems=Global.Consts.Battle.Marketplace.ChaosDefaultItems;for(int j=0;j<chaosItems.Length;j+=1)
{EMarketplaceItem chaosItem=chaosItems[j];C(chaosItem).Available=true;}}
/// <summary>
/// Item whose upgrade level is forced to 0 in the upgrade method, whatever its stored level. It
/// starts as Empty.
/// </summary>
public static EMarketplaceItem bcp=EMarketplaceItem.Empty;
#endregion
#region Properties
/// <summary>
/// Left null after construction; it takes effect only once a caller assigns it.
/// </summary>
public FJ NetworkItemManager {get{return networkItemManager;}set{networkItemManager=value;}}
public List<EJ> ItemsData {get{return itemsData;}set{itemsData=value;}}
#endregion
#region Methods
/// <summary>
/// Linear search that returns the first entry whose MarketItem equals item, or null when no entry
/// matches. Lookups for the stat getters go through here, so each call costs time in proportion to
/// ItemsData.Count.
/// </summary>
public EJ C(EMarketplaceItem item) {foreach(EJ data in ItemsData)
{if(data.MarketItem==item)
{return data;}}
return null;}
/// <summary>
/// Returns baseValue * multiplier + bonus, where both come from the item's BL upgrade row for stat.
/// Items without a BL entry, or with no upgrade for stat, keep multiplier 1 and bonus 0 and come
/// back unchanged. Example: if EQ.E gives a multiplier of 1.2, the per-level bonus is 5 and the
/// level is 2, then base 100 gives 100 * 1.2 + 5 * 2 = 130.
/// </summary>
public ZP C(ZP baseValue, EMarketplaceItem item, EStatType stat) {ZP multiplier=ZP.D(1);ZP bonus=ZP.D(0);ESide side=Marketplace.C(item);if(side!=bcn&&NetworkItemManager!=null)
{ESide previousSide=bcn;bcn=side;ZP result=NetworkItemManager.C(baseValue,item,stat);bcn=previousSide;return result;}
// The as-cast yields null both for PK entries and for items with no entry, and both skip the
// scaling.
BL building=this.C(item) as BL;if(building!=null)
{BL.AL upgrade=building.E(stat);int statIndex=building.Upgrades.C(stat);if(upgrade!=null)
{int level=item!=bcp?(side!=bcn?bco:upgrade.Level):0;multiplier=EQ.E(building.Upgrades.bdc[statIndex],ZP.D(level));bonus=building.Upgrades.bdd[statIndex]*ZP.D(level);}}
// With the neutral multiplier 1 and bonus 0, this returns baseValue as is.
return baseValue*multiplier+bonus;}
/// <summary>
/// Collects every Available item whose side is Order, in ItemsData order. An empty array comes back
/// when none qualify.
/// </summary>
public EMarketplaceItem[] C() {List<EMarketplaceItem> items=new List<EMarketplaceItem>();foreach(EJ data in ItemsData)
{if(data.Available&&Marketplace.C(data.MarketItem)==ESide.Order)
{items.Add(data.MarketItem);}}
return items.ToArray();}
/// <summary>
/// Same as the Order list, filtered on Chaos instead.
/// </summary>
public EMarketplaceItem[] D() {List<EMarketplaceItem> items=new List<EMarketplaceItem>();foreach(EJ data in ItemsData)
{if(data.Available&&Marketplace.C(data.MarketItem)==ESide.Chaos)
{items.Add(data.MarketItem);}}
return items.ToArray();}
/// <summary>
/// Builds one record per entry as a newline, the item name, '=', 1 or 0 for Available, then the
/// entry's own extra text and ';'. For example, an available entry with empty extra text writes
/// "\nWarrior_Knight=1;". The whole text is then followed by "\r" and its MD5 sum, which C(string)
/// checks before it reads anything.
/// </summary>
public string GetDataString() {string text=string.Empty;foreach(EJ data in ItemsData)
{text+="\n";text+=data.MarketItem;text+="=";text+=data.Available?1:0;text+=data.C();text+=";";}
// The checksum covers only the record text before "\r". Editing any record without recomputing the
// sum makes C(string) ignore the whole text.
text=text+"\r"+Global.Helper.GetMd5Sum(text);return text;}
/// <summary>
/// Restores the Available flags and extra data from text made by GetDataString. If the checksum check fails,
/// the method returns and leaves every entry as it was.
/// </summary>
public void C(string text) {string content;if(Global.Helper.FailedChecksumCheck(text,out content))
{return;}
// Index i + 1 is used because GetDataString starts every record with "\n", so element 0 of the split is the
// empty text before the first record. Records are matched by position, and a record is applied
// only when its name equals that entry's MarketItem.
string[]lines=content.Split(new char[]{'\n'});for(int i=0;i<ItemsData.Count;i++)
{int valueIndex=lines[i+1].LastIndexOf("=")+1;string name=lines[i+1].Substring(0,valueIndex-1);if(ItemsData[i].MarketItem.ToString()==name)
{ItemsData[i].Available=lines[i+1][valueIndex]=='1';string extra=lines[i+1].Substring(valueIndex+1,lines[i+1].Length-(valueIndex+2));ItemsData[i].D(extra);}}}
/// <summary>
/// Base hit points come from the per-object constant, and objects not listed use the Default value.
/// The result is then scaled by the Health upgrade of the object's marketplace item, if it has one.
/// </summary>
public ZP C(ELevelObj levelObj) {ZP value;switch(levelObj)
{case ELevelObj.MainCamp:value=Global.Consts.Battle.LevelObjs.HP.MainCamp;break;case ELevelObj.SlavesCage:
value=Global.Consts.Battle.LevelObjs.HP.SlavesCage;break;case ELevelObj.Slaughterhouse:value=Global.Consts.Battle.LevelObjs.HP.Slaughterhouse;
break;case ELevelObj.ScoutTower:value=Global.Consts.Battle.LevelObjs.HP.ScoutTower;break;case ELevelObj.PoisonTower:
value=Global.Consts.Battle.LevelObjs.HP.PoisonTower;break;case ELevelObj.Castle:value=Global.Consts.Battle.LevelObjs.HP.Castle;
break;case ELevelObj.Cottage:value=Global.Consts.Battle.LevelObjs.HP.Cottage;break;case ELevelObj.Temple:value=Global.Consts.Battle.LevelObjs.HP.Temple;
break;case ELevelObj.GuardTower:value=Global.Consts.Battle.LevelObjs.HP.GuardTower;break;case ELevelObj.CannonTower:
value=Global.Consts.Battle.LevelObjs.HP.CannonTower;break;case ELevelObj.Prop:value=Global.Consts.Battle.LevelObjs.HP.Prop;break;default:
value=Global.Consts.Battle.LevelObjs.HP.Default;break;}
// Marketplace.C maps the level object to its marketplace item. Empty means the object is not sold,
// so no upgrade scaling applies.
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.Health);}
return value;}
/// <summary>
/// The base production amount mixes several resources: Chaos food for MainCamp and Slaughterhouse,
/// rage for SlavesCage (its no-prisoner rate), Order food for Castle and Cottage, and faith for
/// Temple. Any other object produces 0 before scaling.
/// </summary>
public ZP D(ELevelObj levelObj) {ZP value=ZP.D(0);switch(levelObj)
{case ELevelObj.MainCamp:value=ZP.D(Global.Consts.Battle.LevelObjs.Production.ChaosFood.MainCamp);break;case ELevelObj.SlavesCage:
value=ZP.D(Global.Consts.Battle.LevelObjs.Production.Rage.SlavesCageNoPrisoner);break;case ELevelObj.Slaughterhouse:value=ZP.D(Global.Consts.Battle.LevelObjs.Production.ChaosFood.Slaughterhouse);
break;case ELevelObj.Castle:value=ZP.D(Global.Consts.Battle.LevelObjs.Production.OrderFood.Castle);break;case ELevelObj.Cottage:
value=ZP.D(Global.Consts.Battle.LevelObjs.Production.OrderFood.Cottage);break;case ELevelObj.Temple:value=ZP.D(Global.Consts.Battle.LevelObjs.Production.Faith.Temple);
break;}
// Scaling uses the ResourceProductionValue stat, so this upgrade changes the amount and not the
// timing.
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.ResourceProductionValue);}
return value;}
/// <summary>
/// Production interval per object, 0 for objects not listed. It is scaled by the
/// ResourceProductionDuration stat, separately from the amount.
/// </summary>
public ZP E(ELevelObj levelObj) {ZP value=ZP.D(0);switch(levelObj)
{case ELevelObj.MainCamp:value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.MainCamp;break;case ELevelObj.Castle:
value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Castle;break;case ELevelObj.SlavesCage:value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.SlavesCage;
break;case ELevelObj.Slaughterhouse:value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Slaughterhouse;
break;case ELevelObj.Cottage:value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Cottage;break;case ELevelObj.Temple:
value=Global.Consts.Battle.LevelObjs.Production.ResourceProductionTime.Temple;break;}
// A zero base stays zero through the multiplier but can still pick up a nonzero per-level bonus.
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.ResourceProductionDuration);}
return value;}
/// <summary>
/// Integer build cost per object, 0 for objects not listed. When the object has a marketplace item,
/// the cost is converted to ZP, scaled by the Cost upgrade and turned back into an int by EQ.E.
/// </summary>
public int cwu(ELevelObj levelObj) {int cost=0;switch(levelObj)
{case ELevelObj.MainCamp:cost=Global.Consts.Battle.LevelObjs.Cost.MainCamp;break;case ELevelObj.SlavesCage:cost=Global.Consts.Battle.LevelObjs.Cost.SlavesCage;
break;case ELevelObj.Slaughterhouse:cost=Global.Consts.Battle.LevelObjs.Cost.Slaughterhouse;break;case ELevelObj.ScoutTower:
cost=Global.Consts.Battle.LevelObjs.Cost.ScoutTower;break;case ELevelObj.PoisonTower:cost=Global.Consts.Battle.LevelObjs.Cost.PoisonTower
;break;case ELevelObj.Castle:cost=Global.Consts.Battle.LevelObjs.Cost.Castle;break;case ELevelObj.Cottage:cost=Global.Consts.Battle.LevelObjs.Cost.Cottage
;break;case ELevelObj.Temple:cost=Global.Consts.Battle.LevelObjs.Cost.Temple;break;case ELevelObj.GuardTower:cost=Global.Consts.Battle.LevelObjs.Cost.GuardTower
;break;case ELevelObj.CannonTower:cost=Global.Consts.Battle.LevelObjs.Cost.CannonTower;break;}
// Other methods derive further results from this cost. Destruction rewards and the price lookup
// that sets a resource type both call it, so a change here shifts their results too.
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return EQ.E(this.C(ZP.D(cost),item,EStatType.Cost));}
return cost;}
/// <summary>
/// Reload time comes straight from the constants with no upgrade scaling. Objects without a weapon
/// get 0.
/// </summary>
public ZP F(ELevelObj levelObj) {ZP value=ZP.D(0);switch(levelObj)
{case ELevelObj.Castle:value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.Castle;break;case ELevelObj.GuardTower:
value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.GuardTower;break;case ELevelObj.CannonTower:value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.CannonTower;
break;case ELevelObj.MainCamp:value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.MainCamp;break;case ELevelObj.ScoutTower:
value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.ScoutTower;break;case ELevelObj.PoisonTower:value=Global.Consts.Battle.LevelObjs.Weapons.ReloadTime.PoisonTower
;break;}
// No Marketplace lookup is made here, unlike for damage and range.
return value;}
/// <summary>
/// Minimum weapon damage, 0 for unarmed objects. It is scaled by the WeaponDamage upgrade.
/// </summary>
public ZP G(ELevelObj levelObj) {ZP value=ZP.D(0);switch(levelObj)
{case ELevelObj.Castle:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMin;break;case ELevelObj.GuardTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMin;
break;case ELevelObj.CannonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMin;break;case ELevelObj.MainCamp:
value=Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMin;break;case ELevelObj.ScoutTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMin;
break;case ELevelObj.PoisonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMin;break;}
// Minimum and maximum damage both use WeaponDamage, so one upgrade moves both ends of the damage
// range together.
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.WeaponDamage);}
return value;}
/// <summary>
/// Maximum weapon damage, handled like the minimum but read from the Max constants.
/// </summary>
public ZP H(ELevelObj levelObj) {ZP value=ZP.D(0);switch(levelObj)
{case ELevelObj.Castle:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.CastleMax;break;case ELevelObj.GuardTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.GuardTowerMax;
break;case ELevelObj.CannonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.CannonTowerMax;break;case ELevelObj.MainCamp:
value=Global.Consts.Battle.LevelObjs.Weapons.Damage.MainCampMax;break;case ELevelObj.ScoutTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.ScoutTowerMax;
break;case ELevelObj.PoisonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Damage.PoisonTowerMax;break;}
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.WeaponDamage);}
return value;}
/// <summary>
/// Weapon range, 0 for objects without a weapon. It is scaled by the WeaponRange upgrade.
/// </summary>
public ZP I(ELevelObj levelObj) {ZP value;switch(levelObj)
{case ELevelObj.Castle:value=Global.Consts.Battle.LevelObjs.Weapons.Range.Castle;break;case ELevelObj.GuardTower:
value=Global.Consts.Battle.LevelObjs.Weapons.Range.GuardTower;break;case ELevelObj.CannonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Range.CannonTower;
break;case ELevelObj.MainCamp:value=Global.Consts.Battle.LevelObjs.Weapons.Range.MainCamp;break;case ELevelObj.ScoutTower:
value=Global.Consts.Battle.LevelObjs.Weapons.Range.ScoutTower;break;case ELevelObj.PoisonTower:value=Global.Consts.Battle.LevelObjs.Weapons.Range.PoisonTower;
break;default:value=ZP.D(0);break;}
EMarketplaceItem item=Marketplace.C(levelObj);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.WeaponRange);}
return value;}
/// <summary>
/// Static, with no upgrade scaling. ChiefPaladin and SuperMutant are not listed, so they get 0.
/// </summary>
public static ZP C(EWarrior warrior) {switch(warrior)
{case EWarrior.Mercenary:return Global.Consts.Battle.Warriors.ResurrectTime.Mercenary;case EWarrior.Knight:return
 Global.Consts.Battle.Warriors.ResurrectTime.Knight;case EWarrior.Paladin:return Global.Consts.Battle.Warriors.ResurrectTime.Paladin;
case EWarrior.Goblin:return Global.Consts.Battle.Warriors.ResurrectTime.Goblin;case EWarrior.Orc:return Global.Consts.Battle.Warriors.ResurrectTime.Orc;
case EWarrior.Mutant:return Global.Consts.Battle.Warriors.ResurrectTime.Mutant;default:return ZP.D(0);}}
/// <summary>
/// Health is the base HP scaled by the warrior's Health upgrade, then multiplied by
/// EQ.E(HealthMaxMult, level). The soul factories pass Level - 1, so a new level-0 soul asks for
/// level -1.
/// </summary>
public ZP C(EWarrior warrior, int level) {ZP health=ZP.D(0);EMarketplaceItem item;switch(warrior)
{case EWarrior.Mercenary:health=Global.Consts.Battle.Warriors.HP.Mercenary;break;case EWarrior.Knight:health=Global.Consts.Battle.Warriors.HP.Knight;
break;case EWarrior.Paladin:health=Global.Consts.Battle.Warriors.HP.Paladin;break;case EWarrior.ChiefPaladin:health=Global.Consts.Battle.Warriors.HP.ChiefPaladin;
break;case EWarrior.Goblin:health=Global.Consts.Battle.Warriors.HP.Goblin;break;case EWarrior.Orc:health=Global.Consts.Battle.Warriors.HP.Orc;
break;case EWarrior.Mutant:health=Global.Consts.Battle.Warriors.HP.Mutant;break;case EWarrior.SuperMutant:health=Global.Consts.Battle.Warriors.HP.SuperMutant;
break;}
// Marketplace.C maps the warrior to its item. Warriors with no item skip upgrade scaling but still
// get the level factor.
item=Marketplace.C(warrior);if(item!=EMarketplaceItem.Empty)
{health=this.C(health,item,EStatType.Health);}
return health*EQ.E(Global.Consts.Battle.Warriors.LevelUp.HealthMaxMult,ZP.D(level));}
/// <summary>
/// Minimum damage. Unlisted warriors return 0 at once, before any upgrade lookup.
/// </summary>
public ZP D(EWarrior warrior) {ZP value;switch(warrior)
{case EWarrior.Mercenary:value=Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMin;break;case EWarrior.Knight:
value=Global.Consts.Battle.Warriors.Weapons.Damage.KnightMin;break;case EWarrior.Paladin:value=Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMin;
break;case EWarrior.ChiefPaladin:value=Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMin;break;case EWarrior.Goblin:
value=Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMin;break;case EWarrior.Orc:value=Global.Consts.Battle.Warriors.Weapons.Damage.OrcMin;
break;case EWarrior.Mutant:value=Global.Consts.Battle.Warriors.Weapons.Damage.MutantMin;break;case EWarrior.SuperMutant:value=Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMin;
break;default:return ZP.D(0);}
EMarketplaceItem item=Marketplace.C(warrior);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.WeaponDamage);}
return value;}
/// <summary>
/// Maximum damage with the same early return of 0 for unlisted warriors. It is scaled by the same
/// WeaponDamage stat as the minimum.
/// </summary>
public ZP E(EWarrior warrior) {ZP value;switch(warrior)
{case EWarrior.Mercenary:value=Global.Consts.Battle.Warriors.Weapons.Damage.MercenaryMax;break;case EWarrior.Knight:value=Global.Consts.Battle.Warriors.Weapons.Damage.KnightMax;
break;case EWarrior.Paladin:value=Global.Consts.Battle.Warriors.Weapons.Damage.PaladinMax;break;case EWarrior.ChiefPaladin:
value=Global.Consts.Battle.Warriors.Weapons.Damage.ChiefPaladinMax;break;case EWarrior.Goblin:value=Global.Consts.Battle.Warriors.Weapons.Damage.GoblinMax;
break;case EWarrior.Orc:value=Global.Consts.Battle.Warriors.Weapons.Damage.OrcMax;break;case EWarrior.Mutant:value=Global.Consts.Battle.Warriors.Weapons.Damage.MutantMax;
break;case EWarrior.SuperMutant:value=Global.Consts.Battle.Warriors.Weapons.Damage.SuperMutantMax;break;default:return
 ZP.D(0);}
EMarketplaceItem item=Marketplace.C(warrior);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.WeaponDamage);}
return value;}
/// <summary>
/// Movement speed, 0 for unlisted warriors, scaled by the Speed upgrade.
/// </summary>
public ZP F(EWarrior warrior) {ZP value=ZP.D(0);switch(warrior)
{case EWarrior.Knight:value=Global.Consts.Battle.Warriors.Speed.Knight;break;case EWarrior.Mercenary:value=Global.Consts.Battle.Warriors.Speed.Mercenary;
break;case EWarrior.Paladin:value=Global.Consts.Battle.Warriors.Speed.Paladin;break;case EWarrior.ChiefPaladin:value=Global.Consts.Battle.Warriors.Speed.ChiefPaladin
;break;case EWarrior.Orc:value=Global.Consts.Battle.Warriors.Speed.Orc;break;case EWarrior.Goblin:value=Global.Consts.Battle.Warriors.Speed.Goblin
;break;case EWarrior.Mutant:value=Global.Consts.Battle.Warriors.Speed.Mutant;break;case EWarrior.SuperMutant:value=Global.Consts.Battle.Warriors.Speed.SuperMutant
;break;}
EMarketplaceItem item=Marketplace.C(warrior);if(item!=EMarketplaceItem.Empty)
{return this.C(value,item,EStatType.Speed);}
return value;}
/// <summary>
/// Integer warrior cost, 0 for items not listed. Then it is scaled by the Cost upgrade.
/// </summary>
public int cwr(EMarketplaceItem item) {int cost=0;switch(item)
{case EMarketplaceItem.Warrior_Mercenary:cost=Global.Consts.Battle.Warriors.Cost.Mercenary;break;case EMarketplaceItem.Warrior_Knight:
cost=Global.Consts.Battle.Warriors.Cost.Knight;break;case EMarketplaceItem.Warrior_Paladin:cost=Global.Consts.Battle.Warriors.Cost.Paladin;
break;case EMarketplaceItem.Warrior_ChiefPaladin:cost=Global.Consts.Battle.Warriors.Cost.ChiefPaladin;break;case EMarketplaceItem.Warrior_Goblin:
cost=Global.Consts.Battle.Warriors.Cost.Goblin;break;case EMarketplaceItem.Warrior_Orc:cost=Global.Consts.Battle.Warriors.Cost.Orc;
break;case EMarketplaceItem.Warrior_Mutant:cost=Global.Consts.Battle.Warriors.Cost.Mutant;break;case EMarketplaceItem.Warrior_SuperMutant:
cost=Global.Consts.Battle.Warriors.Cost.SuperMutant;break;}
// This check only skips Empty. Any other item, listed or not, goes through the Cost upgrade, and a
// per-level bonus can make an unlisted item's 0 nonzero.
if(item!=EMarketplaceItem.Empty)
{return EQ.E(this.C(ZP.D(cost),item,EStatType.Cost));}
return cost;}
/// <summary>
/// Enchantment duration taken from the constants without upgrade scaling. Unlisted enchantments get
/// 0.
/// </summary>
public ZP C(EEnchantment enchantment) {ZP value=ZP.D(0);switch(enchantment)
{case EEnchantment.Armour:value=Global.Consts.Battle.Enchantments.Duration.Armour;break;case EEnchantment.Repair:value=Global.Consts.Battle.Enchantments.Duration.Repair;
break;case EEnchantment.Explosives:value=Global.Consts.Battle.Enchantments.Duration.Explosives;break;case EEnchantment.DoubleEffort:
value=Global.Consts.Battle.Enchantments.Duration.DoubleEffort;break;case EEnchantment.PatchUp:value=Global.Consts.Battle.Enchantments.Duration.PatchUp;
break;case EEnchantment.Fear:value=Global.Consts.Battle.Enchantments.Duration.Fear;break;case EEnchantment.Overwork:value=Global.Consts.Battle.Enchantments.Duration.Overwork;
break;case EEnchantment.Spikes:value=Global.Consts.Battle.Enchantments.Duration.Spikes;break;}
return value;}
/// <summary>
/// Enchantment area range, again without upgrade scaling.
/// </summary>
public ZP D(EEnchantment enchantment) {ZP value=ZP.D(0);switch(enchantment)
{case EEnchantment.Armour:value=Global.Consts.Battle.Enchantments.Range.Armour;break;case EEnchantment.Repair:value=Global.Consts.Battle.Enchantments.Range.Repair;
break;case EEnchantment.Explosives:value=Global.Consts.Battle.Enchantments.Range.Explosives;break;case EEnchantment.DoubleEffort:
value=Global.Consts.Battle.Enchantments.Range.DoubleEffort;break;case EEnchantment.PatchUp:value=Global.Consts.Battle.Enchantments.Range.PatchUp;
break;case EEnchantment.Fear:value=Global.Consts.Battle.Enchantments.Range.Fear;break;case EEnchantment.Overwork:value=Global.Consts.Battle.Enchantments.Range.Overwork;
break;case EEnchantment.Spikes:value=Global.Consts.Battle.Enchantments.Range.Spikes;break;}
return value;}
public ZP C(EEnchantment enchantment, ZP value) {return value;}
/// <summary>
/// Enchantment price as an int, read straight from the constants with no Cost upgrade, unlike the
/// building and warrior prices. It returns 0 for non-enchantment items.
/// </summary>
public int D(EMarketplaceItem item) {int cost=0;switch(item)
{case EMarketplaceItem.Enchantment_Armour:cost=Global.Consts.Battle.Enchantments.Cost.Armour;break;case EMarketplaceItem.Enchantment_Repair:
cost=Global.Consts.Battle.Enchantments.Cost.Repair;break;case EMarketplaceItem.Enchantment_Explosives:cost=Global.Consts.Battle.Enchantments.Cost.Explosives;
break;case EMarketplaceItem.Enchantment_DoubleEffort:cost=Global.Consts.Battle.Enchantments.Cost.DoubleEffort;break;case
 EMarketplaceItem.Enchantment_Fear:cost=Global.Consts.Battle.Enchantments.Cost.Fear;break;case EMarketplaceItem.Enchantment_Overwork:
cost=Global.Consts.Battle.Enchantments.Cost.Overwork;break;case EMarketplaceItem.Enchantment_PatchUp:cost=Global.Consts.Battle.Enchantments.Cost.PatchUp;
break;case EMarketplaceItem.Enchantment_Spikes:cost=Global.Consts.Battle.Enchantments.Cost.Spikes;break;}
return cost;}
/// <summary>
/// Spell duration from the constants, 0 for unlisted spells, with no upgrade scaling.
/// </summary>
public ZP C(ESpell spell) {ZP value=ZP.D(0);switch(spell)
{case ESpell.Heal:value=Global.Consts.Battle.Spells.Duration.Heal;break;case ESpell.Sprint:value=Global.Consts.Battle.Spells.Duration.Sprint;
break;case ESpell.Might:value=Global.Consts.Battle.Spells.Duration.Might;break;case ESpell.Duplicate:value=Global.Consts.Battle.Spells.Duration.Duplicate;
break;case ESpell.Berserker:value=Global.Consts.Battle.Spells.Duration.Berserker;break;case ESpell.StoneSkin:value=Global.Consts.Battle.Spells.Duration.StoneSkin;
break;case ESpell.Reanimate:value=Global.Consts.Battle.Spells.Duration.Reanimate;break;case ESpell.Invisibility:value=Global.Consts.Battle.Spells.Duration.Invisibility;
break;}
return value;}
/// <summary>
/// Spell range from the constants, 0 for unlisted spells.
/// </summary>
public ZP D(ESpell spell) {ZP value=ZP.D(0);switch(spell)
{case ESpell.Heal:value=Global.Consts.Battle.Spells.Range.Heal;break;case ESpell.Sprint:value=Global.Consts.Battle.Spells.Range.Sprint;
break;case ESpell.Might:value=Global.Consts.Battle.Spells.Range.Might;break;case ESpell.Duplicate:value=Global.Consts.Battle.Spells.Range.Duplicate;
break;case ESpell.Berserker:value=Global.Consts.Battle.Spells.Range.Berserker;break;case ESpell.StoneSkin:value=Global.Consts.Battle.Spells.Range.StoneSkin;
break;case ESpell.Reanimate:value=Global.Consts.Battle.Spells.Range.Reanimate;break;case ESpell.Invisibility:value=Global.Consts.Battle.Spells.Range.Invisibility
;break;}
return value;}
/// <summary>
/// Only Heal and Sprint have an effect value: the heal amount and the run-speed multiplier. Every
/// other spell returns 0.
/// </summary>
public ZP E(ESpell spell) {switch(spell)
{case ESpell.Heal:return Global.Consts.Battle.Spells.Effect.Heal;case ESpell.Sprint:return Global.Consts.Battle.Spells.Effect.SprintRunSpeedMult;
default:return ZP.D(0);}}
/// <summary>
/// Spell price converted to ZP with no upgrade scaling. Any item that is not a spell costs 0.
/// </summary>
public ZP cws(EMarketplaceItem item) {ZP cost;switch(item)
{case EMarketplaceItem.Spell_Heal:cost=ZP.D(Global.Consts.Battle.Spells.Cost.Heal);break;case EMarketplaceItem.Spell_Sprint:
cost=ZP.D(Global.Consts.Battle.Spells.Cost.Sprint);break;case EMarketplaceItem.Spell_Might:cost=ZP.D(Global.Consts.Battle.Spells.Cost.Might);
break;case EMarketplaceItem.Spell_Duplicate:cost=ZP.D(Global.Consts.Battle.Spells.Cost.Duplicate);break;case EMarketplaceItem.Spell_Berserker:
cost=ZP.D(Global.Consts.Battle.Spells.Cost.Berserker);break;case EMarketplaceItem.Spell_StoneSkin:cost=ZP.D(Global.Consts.Battle.Spells.Cost.StoneSkin);
break;case EMarketplaceItem.Spell_Reanimate:cost=ZP.D(Global.Consts.Battle.Spells.Cost.Reanimate);break;case EMarketplaceItem.Spell_Invisibility:
cost=ZP.D(Global.Consts.Battle.Spells.Cost.Invisibility);break;default:cost=ZP.D(0);break;}
return cost;}
/// <summary>
/// Build time per object. Objects not listed, including MainCamp and Castle, use the Default
/// constant.
/// </summary>
public ZP J(ELevelObj levelObj) {switch(levelObj)
{case ELevelObj.SlavesCage:return Global.Consts.Battle.LevelObjs.BuildTime.SlavesCage;case ELevelObj.Slaughterhouse:return
 Global.Consts.Battle.LevelObjs.BuildTime.Slaughterhouse;case ELevelObj.ScoutTower:return Global.Consts.Battle.LevelObjs.BuildTime.ScoutTower;
case ELevelObj.PoisonTower:return Global.Consts.Battle.LevelObjs.BuildTime.PoisonTower;case ELevelObj.Cottage:return
 Global.Consts.Battle.LevelObjs.BuildTime.Cottage;case ELevelObj.Temple:return Global.Consts.Battle.LevelObjs.BuildTime.Temple;
case ELevelObj.GuardTower:return Global.Consts.Battle.LevelObjs.BuildTime.GuardTower;case ELevelObj.CannonTower:return
 Global.Consts.Battle.LevelObjs.BuildTime.CanonTower;default:return Global.Consts.Battle.LevelObjs.BuildTime.Default;}}
/// <summary>
/// Height per object, with a Default value for anything not listed such as Prop.
/// </summary>
public ZP K(ELevelObj levelObj) {switch(levelObj)
{case ELevelObj.BuildingPlace:return Global.Consts.Battle.LevelObjs.Height.BuildingPlace;case ELevelObj.MainCamp:return
 Global.Consts.Battle.LevelObjs.Height.MainCamp;case ELevelObj.SlavesCage:return Global.Consts.Battle.LevelObjs.Height.SlavesCage;
case ELevelObj.Slaughterhouse:return Global.Consts.Battle.LevelObjs.Height.Slaughterhouse;case ELevelObj.ScoutTower:return
 Global.Consts.Battle.LevelObjs.Height.ScoutTower;case ELevelObj.PoisonTower:return Global.Consts.Battle.LevelObjs.Height.PoisonTower;
case ELevelObj.Castle:return Global.Consts.Battle.LevelObjs.Height.Castle;case ELevelObj.Cottage:return Global.Consts.Battle.LevelObjs.Height.Cottage;
case ELevelObj.Temple:return Global.Consts.Battle.LevelObjs.Height.Temple;case ELevelObj.GuardTower:return Global.Consts.Battle.LevelObjs.Height.GuardTower;
case ELevelObj.CannonTower:return Global.Consts.Battle.LevelObjs.Height.CannonTower;default:return Global.Consts.Battle.LevelObjs.Height.Default;
}}
/// <summary>
/// Faith gained when an object is destroyed. It equals EQ.E(cost * level *
/// OrderFaithOnDestructionCostMult), and only Order objects give it. Example: cost 100, level 2 and
/// multiplier 0.5 give 100. Chaos and unknown objects give 0. BuildingPlace returns -1 so callers
/// can tell it apart.
/// </summary>
public int C(ELevelObj levelObj, int level) {if(levelObj==ELevelObj.BuildingPlace)
{return-1;}
int faith=0;ESide side=GetLevelObjSide(levelObj);if(side==ESide.Order)
{ZP value=ZP.D(cwu(levelObj)*level);faith=EQ.E(value*Global.Consts.Battle.LevelObjs.OrderFaithOnDestructionCostMult);}
return faith;}
/// <summary>
/// Food gained when an object is destroyed, using the same cost * level formula with
/// FoodOnDestructionCostMult. Only Chaos objects give it, and BuildingPlace returns -1.
/// </summary>
public int D(ELevelObj levelObj, int level) {if(levelObj==ELevelObj.BuildingPlace)
{return-1;}
int food=0;ESide side=GetLevelObjSide(levelObj);if(side==ESide.Chaos)
{ZP value=ZP.D(cwu(levelObj)*level);food=EQ.E(value*Global.Consts.Battle.LevelObjs.FoodOnDestructionCostMult);}
return food;}
/// <summary>
/// Warrior height for placement, 0 for unknown warriors.
/// </summary>
public ZP G(EWarrior warrior) {switch(warrior)
{case EWarrior.Mercenary:return Global.Consts.Battle.Warriors.Height.Mercenary;case EWarrior.Knight:return Global.Consts.Battle.Warriors.Height.Knight;
case EWarrior.Paladin:return Global.Consts.Battle.Warriors.Height.Paladin;case EWarrior.ChiefPaladin:return Global.Consts.Battle.Warriors.Height.ChiefPaladin;
case EWarrior.Goblin:return Global.Consts.Battle.Warriors.Height.Goblin;case EWarrior.Orc:return Global.Consts.Battle.Warriors.Height.Orc;
case EWarrior.Mutant:return Global.Consts.Battle.Warriors.Height.Mutant;case EWarrior.SuperMutant:return Global.Consts.Battle.Warriors.Height.SuperMutant;
default:return ZP.D(0);}}
/// <summary>
/// Static projectile speed per armed object, 0 for others. No upgrade is applied.
/// </summary>
public static ZP L(ELevelObj levelObj) {switch(levelObj)
{case ELevelObj.Castle:return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.Castle;case ELevelObj.GuardTower:
return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.GuardTower;case ELevelObj.CannonTower:return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.CannonTower;
case ELevelObj.MainCamp:return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.MainCamp;case ELevelObj.ScoutTower:
return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.ScoutTower;case ELevelObj.PoisonTower:return Global.Consts.Battle.LevelObjs.Weapons.ProjectileSpeed.PoisonTower;
default:return ZP.D(0);}}
/// <summary>
/// Static mass per warrior, 0 for unlisted ones.
/// </summary>
public static ZP H(EWarrior warrior) {ZP mass;switch(warrior)
{case EWarrior.Knight:mass=Global.Consts.Battle.Warriors.Mass.Knight;break;case EWarrior.Mercenary:mass=Global.Consts.Battle.Warriors.Mass.Mercenary;
break;case EWarrior.Paladin:mass=Global.Consts.Battle.Warriors.Mass.Paladin;break;case EWarrior.ChiefPaladin:mass=Global.Consts.Battle.Warriors.Mass.ChiefPaladin;
break;case EWarrior.Orc:mass=Global.Consts.Battle.Warriors.Mass.Orc;break;case EWarrior.Goblin:mass=Global.Consts.Battle.Warriors.Mass.Goblin;
break;case EWarrior.Mutant:mass=Global.Consts.Battle.Warriors.Mass.Mutant;break;case EWarrior.SuperMutant:mass=Global.Consts.Battle.Warriors.Mass.SuperMutant;
break;default:mass=ZP.D(0);break;}
return mass;}
/// <summary>
/// Normal1 reads the first duration table. Every other attack type, Rare included, reads the second
/// table.
/// </summary>
public ZP C(EWarrior warrior, EAttackType attackType) {ZP duration;switch(warrior)
{case EWarrior.Knight:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Knight:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Knight;
break;case EWarrior.Mercenary:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mercenary:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mercenary;
break;case EWarrior.Paladin:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Paladin:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Paladin;
break;case EWarrior.ChiefPaladin:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.ChiefPaladin:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.ChiefPaladin;
break;case EWarrior.Orc:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Orc:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Orc;
break;case EWarrior.Goblin:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Goblin:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Goblin;
break;case EWarrior.Mutant:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.Mutant:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.Mutant;
break;case EWarrior.SuperMutant:duration=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration1.SuperMutant:Global.Consts.Battle.Warriors.Weapons.NormalAttackDuration2.SuperMutant;
break;default:duration=ZP.D(0);break;}
return duration;}
/// <summary>
/// Rare attack duration per warrior, 0 when unlisted.
/// </summary>
public ZP I(EWarrior warrior) {ZP duration;switch(warrior)
{case EWarrior.Knight:duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Knight;break;case EWarrior.Mercenary:
duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mercenary;break;case EWarrior.Paladin:duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Paladin;
break;case EWarrior.ChiefPaladin:duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.ChiefPaladin;break;case EWarrior.Orc:
duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Orc;break;case EWarrior.Goblin:duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Goblin;
break;case EWarrior.Mutant:duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.Mutant;break;case EWarrior.SuperMutant:
duration=Global.Consts.Battle.Warriors.Weapons.RareAttackDuration.SuperMutant;break;default:duration=ZP.D(0);break;}
return duration;}
/// <summary>
/// Hit phase of a normal attack, chosen like the durations: Normal1 reads the first table and any
/// other attack type reads the second.
/// </summary>
public ZP D(EWarrior warrior, EAttackType attackType) {ZP phase;switch(warrior)
{case EWarrior.Knight:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Knight:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight;
break;case EWarrior.Mercenary:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mercenary:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mercenary;
break;case EWarrior.Paladin:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Paladin:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Paladin;
break;case EWarrior.ChiefPaladin:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.ChiefPaladin:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.ChiefPaladin;
break;case EWarrior.Orc:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Orc;
break;case EWarrior.Goblin:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Goblin:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Goblin;
break;case EWarrior.Mutant:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Mutant;
break;case EWarrior.SuperMutant:phase=attackType==EAttackType.Normal1?Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant:Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.SuperMutant;
break;default:phase=ZP.D(0);break;}
return phase;}
/// <summary>
/// Second hit phase. ZP.MaxValue is returned for every warrior and attack pair not listed.
/// </summary>
public ZP E(EWarrior warrior, EAttackType attackType) {ZP phase=ZP.MaxValue;switch(attackType)
{case EAttackType.Normal1:switch(warrior)
{case EWarrior.Orc:phase=Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Orc2;break;case EWarrior.Mutant:phase=Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.Mutant2;
break;case EWarrior.SuperMutant:phase=Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase1.SuperMutant2;break;}
break;case EAttackType.Normal2:switch(warrior)
{case EWarrior.Knight:phase=Global.Consts.Battle.Warriors.Weapons.NormalHitAtPhase2.Knight2;break;}
break;case EAttackType.Rare:switch(warrior)
{case EWarrior.Goblin:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin2;break;}
break;}
return phase;}
/// <summary>
/// Returns 10000 for any warrior not listed. Otherwise the value depends on the attack type. Knight
/// splits Normal2 from the rest, the three Chaos melee warriors split Normal1 from the rest, and
/// Goblin splits Rare from the rest. Mercenary, Paladin and ChiefPaladin get one value for every
/// type.
/// </summary>
public int GetWarriorAttackCount(EWarrior warrior, EAttackType attackType) {int result=10000;switch(warrior)
{case EWarrior.Mercenary:case EWarrior.Paladin:case EWarrior.ChiefPaladin:result=7658;break;case EWarrior.Knight:result=attackType!=EAttackType.Normal2?13382:10309;
break;case EWarrior.Orc:case EWarrior.Mutant:case EWarrior.SuperMutant:result=attackType==EAttackType.Normal1?10309:7658;break;case
 EWarrior.Goblin:result=attackType!=EAttackType.Rare?10309:3383;break;}
return result;}
/// <summary>
/// Rare-attack hit phase per warrior, 0 when unlisted.
/// </summary>
public ZP J(EWarrior warrior) {ZP phase;switch(warrior)
{case EWarrior.Knight:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Knight;break;case EWarrior.Mercenary:
phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mercenary;break;case EWarrior.Paladin:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Paladin;
break;case EWarrior.ChiefPaladin:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.ChiefPaladin;break;case EWarrior.Orc:
phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Orc;break;case EWarrior.Goblin:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Goblin;
break;case EWarrior.Mutant:phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.Mutant;break;case EWarrior.SuperMutant:
phase=Global.Consts.Battle.Warriors.Weapons.RareHitAtPhase.SuperMutant;break;default:phase=ZP.D(0);break;}
return phase;}
/// <summary>
/// Experience needed for the next level. It is the base per warrior (ChiefPaladin and SuperMutant
/// use Default) times EQ.E(ExperienceMaxMult, level), returned as an int. The soul factories pass
/// Level - 1 here except where noted.
/// </summary>
public static int GetWarriorLevelUpExperience(EWarrior warrior, int level) {int experience;switch(warrior)
{case EWarrior.Knight:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Knight;break;case EWarrior.Mercenary:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Mercenary;
break;case EWarrior.Paladin:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Paladin;break;case EWarrior.Orc:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Orc;
break;case EWarrior.Goblin:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Goblin;break;case EWarrior.Mutant:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Mutant;
break;default:experience=Global.Consts.Battle.Warriors.LevelUpExperience.Default;break;}
return EQ.E(ZP.D(experience)*EQ.E(Global.Consts.Battle.Warriors.LevelUp.ExperienceMaxMult,ZP.D(level)));}
/// <summary>
/// Chaos food gained for killing a warrior. Only the three basic Order warriors have their own
/// value, and every other warrior uses Default.
/// </summary>
public int GetChaosFoodOnKill(EWarrior warrior) {int food;switch(warrior)
{case EWarrior.Mercenary:food=Global.Consts.Battle.Warriors.ChaosFoodOnKill.Mercenary;break;case EWarrior.Knight:food=Global.Consts.Battle.Warriors.ChaosFoodOnKill.Knight
;break;case EWarrior.Paladin:food=Global.Consts.Battle.Warriors.ChaosFoodOnKill.Paladin;break;default:food=Global.Consts.Battle.Warriors.ChaosFoodOnKill.Default;
break;}
return food;}
/// <summary>
/// Faith gained for killing a warrior. Goblin, Orc and Mutant have their own values, and everyone
/// else uses Default.
/// </summary>
public int GetFaithOnKill(EWarrior warrior) {int faith;switch(warrior)
{case EWarrior.Goblin:faith=Global.Consts.Battle.Warriors.FaithOnKill.Goblin;break;case EWarrior.Orc:faith=Global.Consts.Battle.Warriors.FaithOnKill.Orc;
break;case EWarrior.Mutant:faith=Global.Consts.Battle.Warriors.FaithOnKill.Mutant;break;default:faith=Global.Consts.Battle.Warriors.FaithOnKill.Default
;break;}
return faith;}
/// <summary>
/// Order food gained for killing a warrior, with Default for warriors not listed. The level
/// argument does not change the result.
/// </summary>
public int D(EWarrior warrior, int level) {int food;switch(warrior)
{case EWarrior.Goblin:food=Global.Consts.Battle.Warriors.OrderFoodOnKill.Goblin;break;case EWarrior.Orc:food=Global.Consts.Battle.Warriors.OrderFoodOnKill.Orc;
break;case EWarrior.Mutant:food=Global.Consts.Battle.Warriors.OrderFoodOnKill.Mutant;break;default:food=Global.Consts.Battle.Warriors.OrderFoodOnKill.Default
;break;}
return food;}
/// <summary>
/// New level-0 soul at full health. ExperienceMax is computed with level 0 while HealthMax uses
/// Level - 1, which is -1. The custom multipliers start at the neutral 1, and HealAtHome takes the
/// shared constant.
/// </summary>
public CL C(EWarrior warrior, V home) {CL soul=new CL();soul.Warrior=warrior;soul.Level=0;soul.ExperienceNow=0;soul.ExperienceMax=GetWarriorLevelUpExperience(warrior,soul.Level);soul.HealthMax=
this.C(warrior,soul.Level-1);soul.HealthNow=soul.HealthMax;soul.Home=home;soul.PoisonDamage=ZP.D(0);soul.Summoned=false;soul.CustomDamageMult=ZP.D(1);
soul.CustomHealthMult=ZP.D(1);soul.CustomScaleMult=ZP.D(1);soul.HealAtHome=ZP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);return soul; }
/// <summary>
/// Soul at a given level. Experience and health both use Level - 1, so level 1 gets the base
/// multiplier argument 0. ExperienceNow starts at 0.
/// </summary>
public CL C(EWarrior warrior, V home, int level) {CL soul=new CL();soul.Warrior=warrior;soul.Level=level;soul.ExperienceNow=0;soul.ExperienceMax=GetWarriorLevelUpExperience(warrior,soul.Level-
1);soul.HealthMax=this.C(warrior,soul.Level-1);soul.HealthNow=soul.HealthMax;soul.Home=home;soul.PoisonDamage=ZP.D(0);soul.Summoned=false;soul.CustomDamageMult=
ZP.D(1);soul.CustomHealthMult=ZP.D(1);soul.CustomScaleMult=ZP.D(1);soul.HealAtHome=ZP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
return soul; }
/// <summary>
/// With nearLevelUp, ExperienceNow starts one below ExperienceMax. For example, a max of 50 gives
/// 49, so the next experience gain triggers a level-up. Otherwise it starts at 0.
/// </summary>
public CL C(EWarrior warrior, V home, int level, bool nearLevelUp) {CL soul=new CL();soul.Warrior=warrior;soul.Level=level;soul.ExperienceNow=nearLevelUp?GetWarriorLevelUpExperience(warrior,soul.Level-1)-1:
0;soul.ExperienceMax=GetWarriorLevelUpExperience(warrior,soul.Level-1);soul.HealthMax=this.C(warrior,soul.Level-1);soul.HealthNow=soul.HealthMax;soul.Home=home;soul.PoisonDamage=ZP.D(
0);soul.Summoned=false;soul.CustomDamageMult=ZP.D(1);soul.CustomHealthMult=ZP.D(1);soul.CustomScaleMult=ZP.D(1);soul.HealAtHome=ZP.D(
Global.Consts.Battle.Warriors.AllWarriorsHealHP);return soul; }
/// <summary>
/// Copies a live unit into a new soul. The warrior kind comes from unit.N, and current and max
/// health come from the unit itself, not its soul. unit.Soul must be non-null, because its Level is
/// read before anything else.
/// </summary>
public CL C(BC unit) {CL soul=new CL();soul.Warrior=unit.N;soul.Level=unit.Soul.Level;soul.ExperienceNow=unit.Soul.ExperienceNow;soul.ExperienceMax=
unit.Soul.ExperienceMax;soul.HealthMax=unit.HealthMax;soul.HealthNow=unit.HealthNow;soul.Home=unit.Soul.Home;soul.PoisonDamage=unit.Soul.PoisonDamage
;soul.Summoned=unit.Summoned;soul.CustomDamageMult=unit.Soul==null?ZP.D(1):unit.Soul.CustomDamageMult;soul.CustomHealthMult=unit.Soul==null
?ZP.D(1):unit.Soul.CustomHealthMult;soul.CustomScaleMult=unit.Soul==null?ZP.D(1):unit.Soul.CustomScaleMult;soul.HealAtHome=unit.Soul
==null?ZP.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP):unit.Soul.HealAtHome;return soul;}
/// <summary>
/// Returns an item's price and sets resource to what pays for it. Order buildings, warriors and
/// enchantments use Food, and Chaos ones use ChaosFood. Building prices go through cwu after
/// Marketplace.cxr maps the item to its level object. Items not listed, such as spells, return 0
/// and leave resource unchanged.
/// </summary>
public int C(EMarketplaceItem item, ref EBattleResource resource) {int cost=0;switch(item)
{case EMarketplaceItem.Building_Castle:case EMarketplaceItem.Building_Cottage:case EMarketplaceItem.Building_Temple:
case EMarketplaceItem.Building_GuardTower:case EMarketplaceItem.Building_CannonTower:cost=cwu(Marketplace.cxr(item));resource=EBattleResource.Food;
break;case EMarketplaceItem.Building_MainCamp:case EMarketplaceItem.Building_Butchery:case EMarketplaceItem.Building_Trap:
case EMarketplaceItem.Building_ScoutTower:case EMarketplaceItem.Building_PoisonTower:cost=cwu(Marketplace.cxr(item));resource=EBattleResource.ChaosFood;
break;case EMarketplaceItem.Warrior_Goblin:case EMarketplaceItem.Warrior_Orc:case EMarketplaceItem.Warrior_Mutant:cost=cwr(
item);resource=EBattleResource.ChaosFood;break;case EMarketplaceItem.Warrior_Mercenary:case EMarketplaceItem.Warrior_Knight:case
 EMarketplaceItem.Warrior_Paladin:cost=cwr(item);resource=EBattleResource.Food;break;case EMarketplaceItem.Enchantment_Armour:case EMarketplaceItem.Enchantment_Repair:
case EMarketplaceItem.Enchantment_Explosives:case EMarketplaceItem.Enchantment_DoubleEffort:cost=this.D(item);resource=EBattleResource.Food
;break;case EMarketplaceItem.Enchantment_PatchUp:case EMarketplaceItem.Enchantment_Fear:case EMarketplaceItem.Enchantment_Overwork:
case EMarketplaceItem.Enchantment_Spikes:cost=this.D(item);resource=EBattleResource.ChaosFood;break;}
return cost;}
/// <summary>
/// Order for the four human warriors, Chaos for the four others, Unknown otherwise.
/// </summary>
public static ESide GetWarriorSide(EWarrior warrior) {switch(warrior)
{case EWarrior.Mercenary:case EWarrior.Knight:case EWarrior.Paladin:case EWarrior.ChiefPaladin:return ESide.Order;
case EWarrior.Goblin:case EWarrior.Orc:case EWarrior.Mutant:case EWarrior.SuperMutant:return ESide.Chaos;default:
return ESide.Unknown;}}
/// <summary>
/// Splits the eight enchantments four to Order and four to Chaos. Any other value stays Unknown.
/// </summary>
public static ESide GetEnchantmentSide(EEnchantment enchantment) {ESide side=ESide.Unknown;switch(enchantment)
{case EEnchantment.Armour:case EEnchantment.Repair:case EEnchantment.Explosives:case EEnchantment.DoubleEffort:side=
ESide.Order;break;case EEnchantment.PatchUp:case EEnchantment.Fear:case EEnchantment.Spikes:case EEnchantment.Overwork
:side=ESide.Chaos;break;}
return side;}
/// <summary>
/// BuildingPlace is Neutral, the five Order and five Chaos objects are split by name, and anything
/// else, such as Prop, is Unknown. Destruction rewards rely on this split.
/// </summary>
public static ESide GetLevelObjSide(ELevelObj levelObj) {ESide side=ESide.Unknown;switch(levelObj)
{case ELevelObj.BuildingPlace:side=ESide.Neutral;break;case ELevelObj.Castle:case ELevelObj.Cottage:case ELevelObj.Temple:
case ELevelObj.GuardTower:case ELevelObj.CannonTower:side=ESide.Order;break;case ELevelObj.MainCamp:case ELevelObj.Slaughterhouse
:case ELevelObj.SlavesCage:case ELevelObj.ScoutTower:case ELevelObj.PoisonTower:side=ESide.Chaos;break;}
return side;}
/// <summary>
/// Returns the opposing side. Neutral and Unknown both map to Unknown.
/// </summary>
public static ESide C(ESide side) {ESide value=side;if(value==ESide.Order)
{return ESide.Chaos;}
if(value==ESide.Chaos)
{return ESide.Order;}
return ESide.Unknown;}
/// <summary>
/// Four spells each for Order and Chaos. Unknown covers the rest.
/// </summary>
public static ESide GetSpellSide(ESpell spell) {switch(spell)
{case ESpell.Heal:case ESpell.Sprint:case ESpell.Might:case ESpell.Duplicate:return ESide.Order;case ESpell.Berserker
:case ESpell.StoneSkin:case ESpell.Reanimate:case ESpell.Invisibility:return ESide.Chaos;default:return ESide.Unknown;
}}
/// <summary>
/// Groups objects into shared type buckets. For example, Slaughterhouse counts as the MainCamp
/// type, and Cottage and Temple count as the Castle type. Unlisted objects fall to Prop.
/// </summary>
public static ELevelObjType cww(ELevelObj levelObj) {switch(levelObj)
{case ELevelObj.BuildingPlace:return ELevelObjType.BuildingPlace;case ELevelObj.MainCamp:case ELevelObj.Slaughterhouse:
return ELevelObjType.MainCamp;case ELevelObj.SlavesCage:case ELevelObj.ScoutTower:case ELevelObj.PoisonTower:return
 ELevelObjType.SlavesCage;case ELevelObj.Castle:case ELevelObj.Cottage:case ELevelObj.Temple:return ELevelObjType.Castle;
case ELevelObj.GuardTower:case ELevelObj.CannonTower:return ELevelObjType.GuardTower;default:return ELevelObjType.Prop;
}}
/// <summary>
/// Clearance radius around a building. The building part is the caller's radius for BuildingPlace,
/// Castle and MainCamp, and the side's maximum building radius for all others. A warrior part,
/// derived from the largest warrior radius, is then added.
/// </summary>
public static ZP D(ELevelObj levelObj, ESide side, ZP radius) {ZP buildingRadius=ZP.D(0);if(levelObj==ELevelObj.BuildingPlace||levelObj==ELevelObj.Castle||
levelObj==ELevelObj.MainCamp)
{buildingRadius=radius;}
else
{buildingRadius=side!=ESide.Order?Global.Consts.Battle.LevelObjs.MaxChaosBuildingRadius:Global.Consts.Battle.LevelObjs.MaxOrderBuildingRadius;
}
// Takes the largest radius among warrior enum values 5 through 9 cast from int. Values with no
// radius entry contribute 0.
ZP warriorRadius=ZP.D(0);for(int i=5;i<10;i+=1)
{if(warriorRadius<K((EWarrior)i))
{warriorRadius=K((EWarrior)i);}}
// The largest radius is multiplied by 2 plus F(ScaleMult, 15) times 10. The result goes through
// two-argument ZP.D with 10 before it is added to the building radius.
warriorRadius=warriorRadius*(ZP.D(2)+ZP.F(Global.Consts.Battle.Warriors.LevelUp.ScaleMult,ZP.D(15))*ZP.D(10));return(buildingRadius+ZP.D(warriorRadius,ZP.D(10)));}
/// <summary>
/// Static collision radius per warrior, 0 for unlisted values, as used by the building clearance
/// above.
/// </summary>
public static ZP K(EWarrior warrior) {switch(warrior)
{case EWarrior.Mercenary:return Global.Consts.Battle.Warriors.Radius.Mercenary;case EWarrior.Knight:return Global.Consts.Battle.Warriors.Radius.Knight;
case EWarrior.Paladin:return Global.Consts.Battle.Warriors.Radius.Paladin;case EWarrior.ChiefPaladin:return Global.Consts.Battle.Warriors.Radius.ChiefPaladin;
case EWarrior.Goblin:return Global.Consts.Battle.Warriors.Radius.Goblin;case EWarrior.Orc:return Global.Consts.Battle.Warriors.Radius.Orc;
case EWarrior.Mutant:return Global.Consts.Battle.Warriors.Radius.Mutant;case EWarrior.SuperMutant:return Global.Consts.Battle.Warriors.Radius.SuperMutant;
default:return ZP.D(0);}}
/// <summary>
/// Static display scale per warrior. It stays 0 for unlisted values.
/// </summary>
public static ZP L(EWarrior warrior) {ZP scale=ZP.D(0);switch(warrior)
{case EWarrior.Knight:scale=Global.Consts.Battle.Warriors.Scale.Knight;break;case EWarrior.Mercenary:scale=Global.Consts.Battle.Warriors.Scale.Mercenary;
break;case EWarrior.Paladin:scale=Global.Consts.Battle.Warriors.Scale.Paladin;break;case EWarrior.ChiefPaladin:scale=Global.Consts.Battle.Warriors.Scale.ChiefPaladin;
break;case EWarrior.Orc:scale=Global.Consts.Battle.Warriors.Scale.Orc;break;case EWarrior.Goblin:scale=Global.Consts.Battle.Warriors.Scale.Goblin;
break;case EWarrior.Mutant:scale=Global.Consts.Battle.Warriors.Scale.Mutant;break;case EWarrior.SuperMutant:scale=Global.Consts.Battle.Warriors.Scale.SuperMutant;
break;}
return scale;}
/// <summary>
/// A level equal to LevelCap is raised by one, and every other level is returned as given. For
/// example, with a cap of 5, level 5 gives 6 and level 4 gives 4.
/// </summary>
public static int D(int level) {int result=level==Global.Consts.Battle.Warriors.LevelCap?level+1:level;return result;}
/// <summary>
/// Death reward factor EQ.E(DeathRewardMult, adjusted level - 1). Because of the cap adjustment, a
/// warrior at cap 5 uses 5 rather than 4, and level 3 uses 2.
/// </summary>
public static ZP C(int level) {int cappedLevel=D(level);ZP reward=EQ.E(Global.Consts.Battle.Warriors.LevelUp.DeathRewardMult,ZP.D(cappedLevel-1));return
 reward;}
#endregion
}}
