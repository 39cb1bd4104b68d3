/*
 * Declares one parameterless Update method for objects that can be updated.
 */
namespace Spine {
	public interface IUpdatable {
		void Update();
	}
}
