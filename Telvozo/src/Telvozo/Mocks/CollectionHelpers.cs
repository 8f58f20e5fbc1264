/*
 * Extension helpers that rewrite an ICollection from another sequence, and that split a sequence
 * into read-only batches of a fixed size. The add and remove helpers do nothing when either
 * argument is null, and copy the source with ToList before looping over it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Telvozo.Mocks {
    
		internal static class CollectionHelpers {
		
		
		
        
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void ReplaceContents<T>(
		this 
		ICollection<T> 
		                        setup,
            IEnumerable<T> connection) {
                if (setup == null) return;
				
                // The collection is cleared before the source is checked, so a null source leaves
                // it empty rather than unchanged.
                setup.Clear();

                if (connection == null) return;
				foreach (var item in connection.ToList()) 
					setup.Add(item);
            }
			
			
			
			
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void AddItems<T>(
		this 
		ICollection<T> 
			field_connection,
            IEnumerable<T> FieldBind) {
				if ((FieldBind == null) || (field_connection == null)) return;
				foreach (var item in FieldBind.ToList()) 
					field_connection.Add(item);
            }
			
			
			
			
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void RemoveItems<T>(
		this 
		ICollection<T> 
		                                 setup,
            IEnumerable<T> second) {
                if (second == null || setup == null) return;

				
				
				foreach (var item in second.ToList())
					setup.Remove(item);
            }
            
			
			
			
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static IEnumerable<IEnumerable<T>> SplitIntoBatches<T>(
		this 
			IEnumerable<T> init, 
		int 
			no__reg) {
				// This is an iterator method, so the exception is thrown on the first enumeration,
				// not when the method is called.
				if (no__reg <= 0)
					throw new ArgumentOutOfRangeException();
				
                var li = new List<T>(no__reg);
				foreach (var item in init) {
					li.Add(item);
					if (li.Count() == no__reg){
						yield return li.AsReadOnly();
						// A fresh list is made for each batch, so the views already yielded keep
						// their items. For example, five items with size 2 give batches of 2, 2
						// and 1.
						li = new List<T>(no__reg);
					}
				}

				// Yields the last, shorter batch; an empty input yields no batches.
				if (li.Count() > 0) 
					yield return li.AsReadOnly();
            }

        }
        
    }
