/*
 * Exposes two WCF operations that run the store's DataBurst worker component inside a unit of work
 * that ignores user access. One runs the component's own burst; the other builds every currency,
 * culture and tax-zone combination for the store and bursts that list. Both log failures at Info
 * level and rethrow them as a FaultException carrying only the message.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Melreza.WebStore.Extensions;
using Melreza.WebStore.Runtime;
using Melreza.WebStore.Runtime.WorkerComponents;
using Melreza.WebStore.Data.Burst;
using Melreza.WebStore.Data.Entities;

namespace Melreza.WebStore.Extensions.DataBurstServiceLauncher.Services
{
    /// <summary>
    /// This service wrapper exposes the DataBurst component.
    /// </summary>
    [ServiceContract]
    public class DataBurstLauncher : IExtensionService
    {
        [OperationContract]
        public void BurstConfiguredConfiguration(Guid storeId)
        {
            try
            {
                using (var uowc = new UnitOfWorkContext(storeId, UnitOfWorkContext.ConstructorType.IgnoreUserAccess))
                {
					// The burst component is resolved through the store context's activator, so
					// its concrete type is not fixed here.
					var component = uowc.StoreContext.WorkerComponentActivator.GetInstance<DataBurstWorkerComponentBase>();
					component.Burst();
                }
            }
            catch (Exception ex)
            {
                UnitOfWorkContext.Current.Logger.Log(Logging.LogLevel.Info,ex);
                throw new FaultException(ex.Message);
            }
        }

        [OperationContract]
        public void BurstAllConfigurations(Guid storeId)
        {		
			try
			{
				using (var uowc = new UnitOfWorkContext(storeId, UnitOfWorkContext.ConstructorType.IgnoreUserAccess))
				{
					var component = uowc.StoreContext.WorkerComponentActivator.GetInstance<DataBurstWorkerComponentBase>();

					// Narrows the stores to the one whose id matches the unit of work's store id.
					var query = from store in uowc.Entities.Stores
								where store.StoreId == uowc.StoreId
								select store;

					var withCurrency = (from store in query
									 from currency in store.AvailableCurrencies
									 select new { Store = store, Currency = currency });

					var withCulture = (from data in withCurrency
									  from culture in data.Store.AvailableCultures
									  select new { data.Store, data.Currency, Culture = culture });

					// Appending a null zone adds one configuration without a tax zone per currency
					// and culture; for example, 2 currencies, 3 cultures and 1 tax zone give 2 × 3
					// × 2 = 12 configurations.
					var withTaxZone = from data in withCulture
									 from zone in (data.Store.Seller.GeographicZones.OfType<TaxZone>().Concat(new TaxZone[] { null }))
									 select new { data.Store, data.Currency, data.Culture, TaxZone = zone };
					
					// AsEnumerable moves this projection into memory, where a null tax zone
					// becomes a null Guid.
					var configurations = withTaxZone.AsEnumerable()
						.Select(o=>
						{
							var configurationStoreId = o.Store.StoreId;
							var cultureId = o.Culture.CultureId;
							var currencyId = o.Currency.CurrencyId;
							var taxZoneId = o.TaxZone == null ? default(Guid?) : o.TaxZone.GeographicZoneId;

							return new DataBurstConfiguration(configurationStoreId, cultureId, currencyId, taxZoneId);
						});
					
					component.Burst(configurations.ToList());
				}
			}
			catch (Exception ex)
			{
				UnitOfWorkContext.Current.Logger.Log(Logging.LogLevel.Info, ex);
				throw new FaultException(ex.Message);
			}
		}
    }
}
