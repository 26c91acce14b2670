/*
 * Analytics event record whose Sum and Segmentation setters also raise flags. A consumer can then
 * tell a field that was assigned, even to null, from one that was never set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountlyEvent
{
		public CountlyEvent ()
		{
				Key = string.Empty;
				UsingSum = false;
				UsingSegmentation = false;
		}

		public string Key { get; set; }

		public int Count { get; set; }

		public bool UsingSum { get; private set; }

		double? _sum;

		public double? Sum {
				get { 
						return _sum;
				}
				set { 
						UsingSum = true;
						_sum = value;
				}
		}

		public bool UsingSegmentation { get; private set; }

		Dictionary<string, string> _segmentation;

		public Dictionary<string, string> Segmentation {
				get { 
						return _segmentation;
				}
				set { 
						UsingSegmentation = true;
						_segmentation = value;
				}
		}
}
