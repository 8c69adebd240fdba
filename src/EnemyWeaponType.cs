public enum EnemyWeaponType {
	Weapon_AssultRifle01,
	Weapon_AssultRifle02
}
