/*
 * Resolves the burst launcher, seeds an in-memory store from the arguments (currencies, cultures,
 * tax zone count) and prints every configuration both bursts record.
 */
#:project src
using Autofac;
using Melreza.WebStore.Data.Entities;
using Melreza.WebStore.Extensions;
using Melreza.WebStore.Extensions.DataBurstServiceLauncher.Runtime;
using Melreza.WebStore.Extensions.DataBurstServiceLauncher.Services;
using Melreza.WebStore.Runtime;
using Melreza.WebStore.Runtime.WorkerComponents;

var builder = new ContainerBuilder();
builder.RegisterModule<ApplicationDependencyModule>();
// Throws InvalidCastException if the module registers some other IExtensionService.
var launcher = (DataBurstLauncher)builder.Build().Resolve<IExtensionService>();
var storeId = Guid.NewGuid();
Currency[] currencies = [.. args[0].Split(',').Select(c => new Currency(c))];
Culture[] cultures = [.. args[1].Split(',').Select(c => new Culture(c))];
var zones = Enumerable.Range(0, int.Parse(args[2])).Select(_ => new TaxZone(Guid.NewGuid()));
UnitOfWorkContext.InMemory.Stores.Add(new(storeId, currencies, cultures, new([.. zones])));
// Split always yields at least one element, so index 0 exists here.
DataBurstWorkerComponentBase.ConfiguredConfiguration = new(storeId, cultures[0].CultureId, currencies[0].CurrencyId, null);

launcher.BurstConfiguredConfiguration(storeId);
launcher.BurstAllConfigurations(storeId);
// Records print their members through their generated ToString.
foreach (var configuration in DataBurstWorkerComponentBase.BurstConfigurations)
	Console.WriteLine(configuration);
