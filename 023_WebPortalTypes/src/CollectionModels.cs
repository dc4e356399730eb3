/*
 * Data shapes for sample collection. They cover grid rows with patient, visit and sample details,
 * the sites and tests offered for a sample's container, and an update request listing containers
 * to mark as collected, commented or not collectable. Every list starts empty except
 * UpdateContainer.containers, which stays null until assigned.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebPortal.Types
{
	public class CollectionsReqModel : SyncfusionGridReqModel
	{

	}
	public class CollectionsRowModel
	{
		public int patient_id { get; set; }
		public string patient_rn { get; set; }
		public int visit_id { get; set; }
		public string visit_rn { get; set; }
		public int sample_id { get; set; }
		public string sample_rn { get; set; }
		public DateTime? patient_dob{ get; set; }
		public string patient_sex { get; set; }
		public string patient_fullname { get; set; }
		public DateTime? dt_collected { get; set; }
		public string status { get; set; }
		public string room { get; set; }
		public string ward { get; set; }
		public string collect_pending { get; set; }
	}

	public class CollectionSiteModel
	{
		public string site_code { get; set; }
		public string description { get; set; }
		public bool comment_required { get; set; }
	}

	public class CollectionTestModel
	{
		public string test_code { get; set; }
		public bool auto_receive { get; set; }
	}

	public class CollectSampleModel
	{
		public  string sample_rn { get; set; }
		/// <summary>
		/// Sites and tests start as empty lists, so callers can add to them without a null check.
		/// </summary>
		public  List<CollectionSiteModel> sites { get; set; } = new List<CollectionSiteModel>();
		public  string container_id { get; set; }
		public  string container_name { get; set; }
		public  bool site_required { get; set; }
		public  List<CollectionTestModel> tests { get; set; } = new List<CollectionTestModel>();
	}

	public class UpdateContainer
	{
		public string client_id { get; set; }
		public string sample_rn { get; set; }
		public List<ContainersToUp> containers { get; set; }
	}
	public class ContainersToUp
	{
		public string container_id { get; set; }
		/// <summary>
		/// This is a non-nullable DateTime, so a container sent without a time carries
		/// DateTime.MinValue.
		/// </summary>
		public DateTime dt_collected { get; set; }
		public string collected_by { get; set; }
		public string site_code { get; set; }
		public string comments { get; set; }
		//This is here to determine if the request is to update to 'comments' or 'collect'
		public bool collected { get; set; }
		public bool cannotcollect { get; set; }
		/// <summary>
		/// Tests are given per container, separately from the tests listed in CollectSampleModel.
		/// </summary>
		public List<CollectionTestModel> tests { get; set; } = new List<CollectionTestModel>();
	}
}
