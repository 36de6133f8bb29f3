using System.Collections.Generic;
using System.Text;

using Fenvero.RoSyVision.Etka.Vellelix.Extern;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Elements;

namespace Fenvero.RoSyVision.Etka.Model
{
	/// <summary>
	/// Etka-Modell: Selektionsmodus, Bildoptionen und die Zusammenhänge der Elemente einer
	/// Zeichnung (Flächentypen, abhängige Elemente).
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = false)]
	public class EtkaModel
	{
		/// <summary>
		/// Art einer Fläche, nach ihrer Pickmaske.
		/// </summary>
		public enum AreaType
		{
			Unknown,
			Component,
			Connector,
			Change,
			Version,
		}

		private static readonly EtkaModel instance = new EtkaModel();

		public static EtkaModel Instance
		{
			get { return instance; }
		}

		public EtkaSelectionMode SelectionMode { get; set; }

		public ResamplingFilter ResamplingMethod { get; set; }

		private double gammaFactor = 1;

		public double GammaFactor
		{
			get { return gammaFactor; }
			set { gammaFactor = value; }
		}

		private double filterScale = 1;

		public double FilterScale
		{
			get { return filterScale; }
			set { filterScale = value; }
		}

		/// <summary>
		/// Component areas carry the component (Bauteil) pick mask; the mask of any other area
		/// names none of the other types.
		/// </summary>
		public AreaType GetAreaType(IMultiplePolygonApproximation area)
		{
			Element element = area as Element;
			int maskType;
			if (element == null
				|| Etk.etk_inqpickmasktyp(element.VellelixHandle, element.Isn, out maskType) != ErrorCode.NOERR)
			{
				return AreaType.Unknown;
			}
			return maskType == Etk.ETK_BAUTEILMASK_C ? AreaType.Component : AreaType.Unknown;
		}

		public IList<IElement> GetDependentElements(IEnumerable<IElement> elements, out string mainText)
		{
			return GetDependentElements(elements, out mainText, false);
		}

		/// <summary>
		/// The members of every structure that holds one of the <paramref name="elements"/> (under
		/// <see cref="EtkaSelectionMode.Simple"/> only of its first one), each once;
		/// <paramref name="mainText"/> is the identifying text of the first element's structure
		/// ("" when it is in none).
		/// </summary>
		/// <param name="onlyIdentText">only the structures whose identifying text is the element</param>
		public IList<IElement> GetDependentElements(IEnumerable<IElement> elements, out string mainText, bool onlyIdentText)
		{
			List<IElement> result = new List<IElement>();
			mainText = null;
			foreach (IElement item in elements)
			{
				Element element = item as Element;
				if (element == null || element.VellelixDocument == null)
				{
					continue;
				}
				StringBuilder identText = new StringBuilder(256);
				using (IsnCollection isns = new IsnCollection(element.VellelixHandle))
				{
					ErrorCodeException.ThrowOnError(
						Igma.igma_travsupgeo(element.VellelixHandle, System.IntPtr.Zero, System.IntPtr.Zero, element.Isn,
							1, 1, SelectionMode == EtkaSelectionMode.Complex ? 1 : 0, 1, 1, onlyIdentText ? 1 : 0, isns.CollectionHandle, identText));
					foreach (IElement dependent in element.VellelixDocument.IsnCollectionToElementsList(isns))
					{
						if (!result.Contains(dependent))
						{
							result.Add(dependent);
						}
					}
				}
				if (mainText == null)
				{
					mainText = identText.ToString();
				}
			}
			mainText = mainText ?? "";
			return result;
		}
	}
}
