namespace Quasario.Client {
	public class FloorList : SystemItemList {
        /// <summary>
        /// Returns the <see cref="Quasario.Client.Floor"/> at the specified 0-based index.
        /// </summary>
        public new Floor this[int index] {
			get { 
				Floor floor;
				// Locks the list itself, matching the lock taken by Add and Remove.
				lock( this ) {
					floor = (Floor)this.List[index];
				}
				return floor; 
			}
		}
	}
}
