using Fenvero.RoSyVision.Model.Graphics;
using System;

namespace Fenvero.RoSyVision.Vellelix.Model.Graphics
{
	/// <summary>
	/// Factory for graphical items.
	/// </summary>
	public class VellelixGraphicsFactory: GraphicsFactory
	{
		/// <inheritdoc />
		public override object Create(Type type) { throw new System.NotImplementedException();
		}

		/// <inheritdoc />
		public override IFont CreateIFont() { return new FontAdapter();
		}

		/// <inheritdoc />
		public override IColor CreateIColor() { throw new System.NotImplementedException();
		}

		/// <inheritdoc />
		public override IColor CreateIColor(byte red, byte green, byte blue) { throw new System.NotImplementedException();
		}
	}
}
