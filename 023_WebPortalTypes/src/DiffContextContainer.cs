/*
 * Applies detected additions, modifications and deletions to a Patient graph by setting
 * recordstatus to "New", "Dirty" or "Delete". Each DiffContext is classified by the runtime type
 * of its first item. Additions are applied first, then modifications, then deletions. A final pass
 * then pushes "New" down the tree below the highest new node. The method works only on the first
 * visit and that visit's first sample, and expects them to exist.
 */
using System;
using System.Collections.Generic;

namespace WebPortal.Types
{
	public class DiffContextContainer
	{
		public bool IsEmpty => Additions.Count == 0 && Deletions.Count == 0 && Modifications.Count == 0;
		public List<DiffContext> Additions { get; set; } = new List<DiffContext>();
		public List<DiffContext> Deletions { get; set; } = new List<DiffContext>();
		public List<DiffContext> Modifications { get; set; } = new List<DiffContext>();
	}

	public static class DiffChanges
	{
		/// <summary>
		/// Returns null when there are no changes; otherwise it returns the updated patient. That
		/// patient is a different object when a Patient addition replaced obj. In every other case
		/// obj is changed in place.
		/// </summary>
		public static Patient UpdatePatientObj(Patient obj, DiffContextContainer mods)
		{
			if (mods.IsEmpty)
				return null;

			foreach (var add in mods.Additions)
			{
				// Only the first item decides the case, and an unhandled type throws
				// NotSupportedException.
				var item0 = add.Items[0];
				switch (item0)
				{
					// An added patient replaces obj entirely, so the later entries in this loop
					// work on its tree.
					case Patient pat:
						pat.recordstatus = "New";
						obj = pat;
						break;
					case Visit vis:
						// When the patient itself is new, the visit is not attached here; the
						// final pass marks obj.Visits[0] as New instead.
						if (obj.recordstatus != "New")
						{
							vis.recordstatus = "New";
							obj.Visits.Add(vis);
						}
						break;
					case VisitInsurance vins:
						// Insurance replaces the first visit's insurance and is skipped when that
						// visit is new.
						if (obj.Visits[0].recordstatus != "New")
						{
							vins.recordstatus = "New";
							obj.Visits[0].VisitInsurance = vins;
						}
						break;
					case Sample samp:
						if (obj.Visits[0].recordstatus != "New")
						{
							samp.recordstatus = "New";
							obj.Visits[0].Samples.Add(samp);
						}
						break;
					case Order ord:
						// Likewise skipped when the sample itself is new.
						if (obj.Visits[0].Samples[0].recordstatus != "New")
						{
							ord.recordstatus = "New";
							obj.Visits[0].Samples[0].Orders.Add(ord);
						}
						break;
					case OrderIcd icd:
						{
							// The parent order is found by order_id == oid. The icd is added even
							// when that order is new. If no order matches, Find returns null and
							// the Add throws.
							var ord = obj.Visits[0].Samples[0].Orders.Find(
								ord2 => ord2.order_id == icd.oid);
							icd.recordstatus = "New";
							ord.OrderIcds.Add(icd);
						}
						break;
					case SampleMedication smed:
						// Medications are added to the first sample whatever that sample's status
						// is.
						smed.recordstatus = "New";
						obj.Visits[0].Samples[0].Medications.Add(smed);
						break;
					default:
						throw new NotSupportedException(item0.GetType().Name);
				}
			}

			foreach (var mod in mods.Modifications)
			{
				var item0 = mod.Items[0];
				switch (item0)
				{
					case Patient pat:
						// A node still marked "New" keeps that status; only existing nodes become
						// "Dirty".
						if (obj.recordstatus != "New")
							obj.recordstatus = "Dirty";
						break;
					case Visit vis:
						if (obj.Visits[0].recordstatus != "New")
							obj.Visits[0].recordstatus = "Dirty";
						break;
					case VisitInsurance vins:
						if (obj.Visits[0].VisitInsurance.recordstatus != "New")
							obj.Visits[0].VisitInsurance.recordstatus = "Dirty";
						break;
					case Sample samp:
						if (obj.Visits[0].Samples[0].recordstatus != "New")
							obj.Visits[0].Samples[0].recordstatus = "Dirty";
						break;
					case Order ord:
						{
							// Orders, icds and medications are found by id and set to Dirty
							// without checking for New. A just-added order reported as modified
							// therefore becomes Dirty, unless the final pass resets it. If no
							// match is found, Find returns null and the assignment throws.
							var mord = obj.Visits[0].Samples[0].Orders.Find(
								ord2 => ord2.order_id == ord.order_id);
							mord.recordstatus = "Dirty";
						}
						break;
					case OrderIcd icd:
						{
							var mord = obj.Visits[0].Samples[0].Orders.Find(
								ord => ord.order_id == icd.oid);
							var micd = mord.OrderIcds.Find(
								oicd => oicd.idx == icd.idx);
							micd.recordstatus = "Dirty";
						}
						break;
					case SampleMedication smed:
						var msmed = obj.Visits[0].Samples[0].Medications.Find(
							smed2 => smed2.idx == smed.idx);
						msmed.recordstatus = "Dirty";
						break;
					default:
						throw new NotSupportedException(item0.GetType().Name);
				}
			}

			foreach (var del in mods.Deletions)
			{
				var item0 = del.Items[0];
				switch (item0)
				{
					// For patient, visit and sample, the deleted item's fields are ignored, and
					// the first node in obj's tree is marked instead.
					case Patient pat:
						obj.recordstatus = "Delete";
						break;
					case Visit vis:
						obj.Visits[0].recordstatus = "Delete";
						// Deleting a visit also marks its insurance for deletion.
						obj.Visits[0].VisitInsurance.recordstatus = "Delete";
						break;
					case VisitInsurance vins:
						// A deleted insurance on its own changes nothing.
						break;
					case Sample samp:
						obj.Visits[0].Samples[0].recordstatus = "Delete";
						break;
					case Order ord:
						{
							var mord = obj.Visits[0].Samples[0].Orders.Find(
								ord2 => ord2.order_id == ord.order_id);
							mord.recordstatus = "Delete";
						}
						break;
					case OrderIcd icd:
						{
							var ord = obj.Visits[0].Samples[0].Orders.Find(
								ord2 => ord2.order_id == icd.oid);
							var micd = ord.OrderIcds.Find(
								oicd => oicd.idx == icd.idx);
							micd.recordstatus = "Delete";
						}
						break;
					case SampleMedication smed:
						{
							var msmed = obj.Visits[0].Samples[0].Medications.Find(
								smed2 => smed2.idx == smed.idx);
							msmed.recordstatus = "Delete";
						}
						break;
					default:
						throw new NotSupportedException(item0.GetType().Name);
				}
			}

			// Below the highest node that is New, every child becomes New, which overrides any
			// Dirty or Delete set above. For example, a new sample whose order was reported as
			// modified ends with that order New.
			if (obj.recordstatus == "New")
			{
				// A new patient needs a visit with insurance and a sample; if any is missing,
				// indexing or dereferencing throws.
				obj.Visits[0].recordstatus = "New";
				obj.Visits[0].VisitInsurance.recordstatus = "New";
				obj.Visits[0].Samples[0].recordstatus = "New";
				foreach (var smed in obj.Visits[0].Samples[0].Medications)
					smed.recordstatus = "New";
				foreach (var ord in obj.Visits[0].Samples[0].Orders)
				{
					ord.recordstatus = "New";
					foreach (var oicd in ord.OrderIcds)
					{
						oicd.recordstatus = "New";
					}
				}
			}
			else if (obj.Visits.Count > 0 && obj.Visits[0].recordstatus == "New")
			{
				obj.Visits[0].VisitInsurance.recordstatus = "New";
				obj.Visits[0].Samples[0].recordstatus = "New";
				foreach (var smed in obj.Visits[0].Samples[0].Medications)
					smed.recordstatus = "New";
				foreach (var ord in obj.Visits[0].Samples[0].Orders)
				{
					ord.recordstatus = "New";
					foreach (var oicd in ord.OrderIcds)
					{
						oicd.recordstatus = "New";
					}
				}
			}
			else if (obj.Visits.Count > 0 && obj.Visits[0].Samples.Count > 0 && obj.Visits[0].Samples[0].recordstatus == "New")
			{
				foreach (var smed in obj.Visits[0].Samples[0].Medications)
					smed.recordstatus = "New";
				foreach (var ord in obj.Visits[0].Samples[0].Orders)
				{
					ord.recordstatus = "New";
					foreach (var oicd in ord.OrderIcds)
					{
						oicd.recordstatus = "New";
					}
				}
			}

			return obj;
		}
	}
}
