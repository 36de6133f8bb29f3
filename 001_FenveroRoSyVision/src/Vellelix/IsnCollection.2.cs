using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix
{
	/// <summary>
	/// A collection of features.
	/// </summary>
	/// <typeparam name="TUser">Type of associated user data.</typeparam>
	public class IsnCollection<TUser> : ICollection<int>, IDisposable
	{
		/// <summary>
		/// Log instance for to log events.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The native collection is created on first use of CollectionHandle and deleted by
		/// Dispose. vellelixHandle is only passed on, never closed here.
		/// </summary>
		private IntPtr vellelixHandle;
		private IntPtr collectionHandle = IntPtr.Zero;
		/// <summary>
		/// A single enumerator is reused because the read position lives in the native collection:
		/// Reset and MoveNext pass only the collection handle.
		/// </summary>
		private IsnCollectionEnumerator<TUser> enumerator;

		/// <summary>
		/// Pinned user data objects.
		/// </summary>
		private IList<GCHandle> pinnedUserData;

		/// <summary>
		/// Initializes a new instance of the <see cref="IsnCollection{TUser}"/> class.
		/// </summary>
		/// <param name="vellelixHandle">The vellelix handle.</param>
		public IsnCollection(IntPtr vellelixHandle)
		{
			this.vellelixHandle = vellelixHandle;
		}

		/// <summary>
		/// Gets the vellelix handle.
		/// </summary>
		/// <value>The <see cref="IntPtr"/> that points to the underlying vellelix handle.</value>
		public IntPtr VellelixHandle
		{
			get
			{
				return this.vellelixHandle;
			}
		}

		/// <summary>
		/// Gets or sets the collection handle.
		/// </summary>
		/// <value>The handle of the collection or <see cref="IntPtr.Zero"/> if not yet created.</value>
		public IntPtr CollectionHandle
		{
			get
			{
				// Zero means not yet created. With a zero vellelixHandle, CreateCollection returns
				// zero, so the check repeats on every access and zero reaches the native calls.
				if (this.collectionHandle == IntPtr.Zero)
				{
					this.collectionHandle = this.CreateCollection();
				}
				return this.collectionHandle;
			}

			protected set
			{
				this.collectionHandle = value;
			}
		}

		/// <summary>
		/// Gets the length of the user data.
		/// </summary>
		/// <value>The actual byte length of the user data.</value>
		protected virtual int LengthUserData
		{
			get
			{
				// Byte size of the marshalled TUser, e.g. 8 for a struct of two int fields. A type
				// with no marshalled layout makes Marshal.SizeOf throw.
				return Marshal.SizeOf(typeof(TUser));
			}
		}

		/// <summary>
		/// Gets the pinned user data object list.
		/// </summary>
		/// <value>The user data objects that were given as ref to the collection.</value>
		public IList<GCHandle> PinnedUserData
		{
			get
			{
				if (this.pinnedUserData == null)
				{
					this.pinnedUserData = new List<GCHandle>();
				}

				return this.pinnedUserData;
			}
		}

		/// <summary>
		/// Gets the <see cref="Icol.IcolType"/> value that indicates how the colelction should be created.
		/// </summary>
		/// <value>One of the <see cref="Icol.IcolType"/> values.</value>
		protected virtual int IsnCollectionType
		{
			get
			{
				return (int)Icol.IcolType.IO_GENERIC;
			}
		}

		/// <summary>
		/// Creates the collection.
		/// </summary>
		/// <returns>The handle of the new collection.</returns>
		protected virtual IntPtr CreateCollection()
		{
			if (this.vellelixHandle == IntPtr.Zero)
			{
				return IntPtr.Zero;
			}

			// Parameters for the icol_create function
			int minBlockSize = 0;
			int maxNoOfBlocks = 0;
			int lengthUserData = this.LengthUserData;
			// No internal extra data is attached: a null pointer with length 0.
			IntPtr addIntData = IntPtr.Zero;
			int lengthIntData = 0;

			// Create collection.
			log.Debug("Create collection.");
			IntPtr newCollectionHandle;
			ErrorCodeException.ThrowOnError(Icol.icol_create(this.IsnCollectionType, this.vellelixHandle, minBlockSize, maxNoOfBlocks, (int)Icol.IcolSortType.ICOL_SG, lengthUserData, addIntData, lengthIntData, out newCollectionHandle));
			return newCollectionHandle;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<int> GetEnumerator()
		{
			if (this.enumerator == null)
			{
				this.enumerator = new IsnCollectionEnumerator<TUser>(this);
			}
			// Activate throws while the previous enumeration has not been disposed, so nested or
			// parallel loops over one collection fail with InvalidOperationException.
			this.enumerator.Activate();
			return this.enumerator;
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Adds the specified isn to the collection.
		/// </summary>
		/// <param name="item">The new item.</param>
		public virtual void Add(int item)
		{
			// An entry without user data is inserted with a null pointer.
			ErrorCodeException.ThrowOnError(Icol.icol_sginsertisn(this.CollectionHandle, item, IntPtr.Zero, 0));
		}

		/// <summary>
		/// Adds the specified isn to the collection.
		/// </summary>
		/// <param name="item">The new item.</param>
		/// <param name="userData">The associated user data.</param>
		public virtual void Add(int item, TUser userData)
		{
			// Pin specified user data.
			var handle = GCHandle.Alloc(userData, GCHandleType.Pinned);
			// The handle is recorded before the native insert, so Dispose frees it even if the
			// insert fails; if recording fails, it is freed here at once. Pinning keeps the
			// address handed to the native side fixed, and GCHandle.Alloc throws ArgumentException
			// for types that are not blittable.
			try
			{
				this.PinnedUserData.Add(handle);
			}
			catch
			{
				handle.Free();
				throw;
			}
			// Alloc boxes a value-type userData, so the native side sees that copy; later changes
			// to the caller's variable do not reach it.
			ErrorCodeException.ThrowOnError(Icol.icol_sginsertisn(this.CollectionHandle, item, handle.AddrOfPinnedObject(), 0));
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			// Only Add, Count and enumeration are supported. Clear, Contains, CopyTo and Remove
			// always throw, even though IsReadOnly is false.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Determines whether the collection contains a specific value.
		/// </summary>
		/// <returns>
		/// true if <paramref name="item"/> is found in the collection; otherwise, false.
		/// </returns>
		/// <param name="item">
		/// The object to locate in the collection.
		/// </param>
		public bool Contains(int item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Copies the elements of the collection to an array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from the collection. The <see cref="T:System.Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		public void CopyTo(int[] array, int arrayIndex)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the collection.
		/// </returns>
		public int Count
		{
			get
			{
				int count;
				// Reading Count creates the native collection if it does not exist yet.
				ErrorCodeException.ThrowOnError(Icol.icol_inq_nrentries(this.CollectionHandle, out count));
				return count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>Always <c>false</c>.</value>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the collection.
		/// </summary>
		/// <returns>
		/// true if <paramref name="item"/> was successfully removed from the collection; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the collection.
		/// </returns>
		/// <param name="item">
		/// The object to remove from the collection.
		/// </param>
		public bool Remove(int item)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="IsnCollection{TUser}"/> class.
		/// </summary>
		~IsnCollection()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing">If set to <c>true</c> managed resources are freed too.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Pinned handles are freed only on an explicit Dispose; the finalizer path leaves
			// them.
			if (disposing && this.pinnedUserData != null)
			{
				// Cleanup managed objects which are referenced by the unmanaged collection.
				foreach (var handle in this.pinnedUserData)
				{
					handle.Free();
				}
				this.pinnedUserData = null;
			}

			// Both an explicit Dispose and the finalizer delete the native collection. If an explicit
			// delete reports an error, the handle is kept and a second Dispose tries again.
			if (this.collectionHandle != IntPtr.Zero)
			{
				if (disposing)
				{
					log.Debug("Delete collection.");
				}
				int result = Icol.icol_delete(this.collectionHandle);
				if (disposing)
				{
					ErrorCodeException.ThrowOnError(result);
				}
				this.collectionHandle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Used for the enumeration of a <see cref="IsnCollection{TUser}"/>.
		/// </summary>
		/// <typeparam name="TUserE">The type of the user data type.</typeparam>
		internal class IsnCollectionEnumerator<TUserE> : IEnumerator<int>
		{
			private readonly IsnCollection<TUserE> collection;
			private bool isActive;

			private int currentIsn;

			/// <summary>
			/// Initializes a new instance of the <see cref="IsnCollectionEnumerator{TUserE}"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			public IsnCollectionEnumerator(IsnCollection<TUserE> collection)
			{
				this.collection = collection;
			}

			/// <summary>
			/// Gets a value indicating whether this instance is currently used.
			/// </summary>
			/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
			public bool IsActive
			{
				get
				{
					return this.isActive;
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			/// <summary>
			/// Activates this instance.
			/// </summary>
			/// <exception cref="System.InvalidOperationException">If the <see cref="IsnCollectionEnumerator{TUserE}"/> is already in use.</exception>
			public void Activate()
			{
				if (this.isActive)
				{
					throw new InvalidOperationException("Enumerator is still in use.");
				}
				// The cursor is reset before the flag is set, so if the reset throws, the
				// enumerator stays free for the next request.
				this.Reset();
				this.isActive = true;
			}

			/// <summary>
			/// Advances the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>
			/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
			/// </returns>
			/// <exception cref="System.InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			public bool MoveNext()
			{
				IntPtr addData = IntPtr.Zero;
				int itemLength  = 0;
				IntPtr addIntData = IntPtr.Zero;
				int intLength = 0;
				// Any non-zero result ends the loop; errors are not thrown here. currentIsn is
				// written by this call and holds the last number read.
				return Icol.icol_next(this.collection.CollectionHandle, out addData, out this.currentIsn, out itemLength, IntPtr.Zero, out addIntData, out intLength, IntPtr.Zero) == 0;
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			/// <exception cref="System.InvalidOperationException">
			/// The collection was modified after the enumerator was created.
			/// </exception>
			public void Reset()
			{
				ErrorCodeException.ThrowOnError(Icol.icol_findasc(this.collection.CollectionHandle));
			}

			/// <summary>
			/// Gets the element in the collection at the current position of the enumerator.
			/// </summary>
			/// <returns>
			/// The element in the collection at the current position of the enumerator.
			/// </returns>
			public int Current
			{
				get
				{
					return this.currentIsn;
				}
			}

			/// <summary>
			/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
			/// </summary>
			public void Dispose()
			{
				// This only frees the enumerator for the next GetEnumerator; the native position
				// is left as is.
				this.isActive = false;
			}
		}
	}
}
